using System.Collections;
using System.Collections.Generic;
using DORNEMEX.Platform.PC;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Screens.Common_MachMainMenu;
using DORNEMEX.UI.Screens.Common_MachTitle;
using DORNEMEX.UI.Screens.Intro_UnknownController;
using UnityEngine;

namespace DORNEMEX.UI.UIStateMachine
{
	/// <summary>
	/// Lives in the UI scene and runs the front end: the title, then the main menu, and from each
	/// entry the screens that the handlers' return values lead to. A joystick that no profile
	/// matches brings up the unknown-controller screen over whatever shows.
	/// </summary>
	public class MachUIStateMachine : MonoBehaviour
	{
		readonly Queue<string> m_unknown_devices = new Queue<string>();
		bool m_showing_unknown_device;

		void OnEnable() { PCInputDevices.e_OnUnknownDevice += on_unknown_device; }

		void OnDisable() { PCInputDevices.e_OnUnknownDevice -= on_unknown_device; }

		void on_unknown_device(string profile_location) { m_unknown_devices.Enqueue(profile_location); }

		IEnumerator Start()
		{
			while (true)
			{
				var title = new Common_MachTitleHandler();
				yield return MachUIWindowManager.DoScreen(title);
				if (title.GetReturnValue().please_quit)
				{
					Application.Quit();
					yield break;
				}
				yield return main_menu();
			}
		}

		/// <summary>
		/// Until cancel goes back to the title.
		/// </summary>
		IEnumerator main_menu()
		{
			while (true)
			{
				var menu = new Common_MachMainMenuHandler();
				yield return MachUIWindowManager.DoScreen(menu);
				switch (menu.GetReturnValue().selection)
				{
					case Common_MachMainMenuReturn.ReturnValue.NONE:
						yield break;
				}
			}
		}

		void Update()
		{
			if (!m_showing_unknown_device && m_unknown_devices.Count > 0)
			{
				StartCoroutine(show_unknown_device(m_unknown_devices.Dequeue()));
			}
		}

		IEnumerator show_unknown_device(string profile_location)
		{
			m_showing_unknown_device = true;
			yield return MachUIWindowManager.DoScreen(new Intro_UnknownControllerHandler(profile_location));
			m_showing_unknown_device = false;
		}
	}
}
