using System.Collections;
using System.Collections.Generic;
using DORNEMEX.Utility.Coroutines;
using UnityEngine;

namespace DORNEMEX.UI.MachUI
{
	/// <summary>
	/// Brings screens up and takes them down. A screen comes from the prefab named by its type's
	/// full name; one brought up over another stacks on it, and only the top one runs and reads
	/// input: the ones under it wait.
	/// </summary>
	public static class MachUIWindowManager
	{
		static readonly List<IScreenHandler> s_stack = new List<IScreenHandler>();
		static readonly List<KeyValuePair<IScreenHandler, GameObject>> s_lingering = new List<KeyValuePair<IScreenHandler, GameObject>>();
		static readonly List<AMachScreen> s_screens = new List<AMachScreen>();
		static GameObject s_root;
		static int s_focus_player;

		public static void SetFocusPlayer(int player_idx) { s_focus_player = player_idx; }

		public static IEnumerator DoScreen(IScreenHandler handler)
		{
			yield return take_off_lingering();
			GameObject prefab = Resources.Load<GameObject>(handler.GetScreenName());
			if (prefab == null)
			{
				throw new System.InvalidOperationException("No screen " + handler.GetScreenName());
			}
			GameObject screen = Object.Instantiate(prefab, root().transform);
			screen.name = prefab.name;
			AMachScreen mach_screen = screen.GetComponent<AMachScreen>();
			if (mach_screen != null)
			{
				s_screens.Add(mach_screen);
			}
			s_stack.Add(handler);
			handler.Init(screen);
			yield return handler.TransitionOn();
			yield return update_on_top(handler);
			s_stack.Remove(handler);
			if (handler.TransitionOffWaitsForNextScreen())
			{
				s_lingering.Add(new KeyValuePair<IScreenHandler, GameObject>(handler, screen));
			}
			else if (handler.BlocksOnTransitionOff())
			{
				yield return take_off(handler, screen);
			}
			else
			{
				DORNEMEXCoroutine.StartCoroutine(take_off(handler, screen));
			}
		}

		/// <summary>
		/// The handler's update, stepped only while no screen is over it; one that it brings up
		/// itself runs within its step.
		/// </summary>
		static IEnumerator update_on_top(IScreenHandler handler)
		{
			IEnumerator update = handler.Update();
			while (true)
			{
				if (s_stack[s_stack.Count - 1] != handler)
				{
					yield return null;
				}
				else if (update.MoveNext())
				{
					yield return update.Current;
				}
				else
				{
					yield break;
				}
			}
		}

		internal static void ClearFocusPlayerHits()
		{
			InputSys.Global().GetPlayerControls(s_focus_player).ClearButtonHits();
		}

		static IEnumerator take_off(IScreenHandler handler, GameObject screen)
		{
			yield return handler.TransitionOff();
			s_screens.Remove(screen.GetComponent<AMachScreen>());
			Object.Destroy(screen);
		}

		static IEnumerator take_off_lingering()
		{
			while (s_lingering.Count > 0)
			{
				var lingering = s_lingering[0];
				s_lingering.RemoveAt(0);
				yield return take_off(lingering.Key, lingering.Value);
			}
		}

		static GameObject root()
		{
			if (s_root == null)
			{
				s_stack.Clear();
				s_lingering.Clear();
				s_screens.Clear();
				s_root = new GameObject("Screens");
				s_root.AddComponent<MachUIWindowManagerUpdater>();
			}
			return s_root;
		}

		/// <summary>
		/// Each frame, before the handlers run: the top handler reads the focused player's
		/// presses, the ones below read none, and every screen's animations are kept up.
		/// </summary>
		internal static void update()
		{
			for (int i = 0; i < s_stack.Count; ++i)
			{
				if (i == s_stack.Count - 1)
				{
					s_stack[i].ReadInput(InputSys.Global().GetPlayerControls(s_focus_player));
				}
				else
				{
					s_stack[i].ClearInputState();
				}
			}
			foreach (AMachScreen screen in s_screens)
			{
				screen.anim_system.AnimationUpdate();
			}
		}
	}

	class MachUIWindowManagerUpdater : MonoBehaviour
	{
		void Update()
		{
			MachUIWindowManager.update();
		}
	}
}
