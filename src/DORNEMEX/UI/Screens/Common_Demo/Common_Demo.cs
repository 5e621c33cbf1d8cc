/*
 * Drives a demo menu that offers three preset races and an exit. The screen labels its button
 * prompts with each preset's track name and an AI strength, and turns button ids into
 * notifications. The handler writes the chosen preset's persona, car appearance, event and AI
 * speed into game state, records whether to quit, and exits the screen. TRACK1 to TRACK3 map to
 * entries 0 to 2 of m_demo_info_options.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Xml.Serialization;

using DORNEMEX.UI.IntroScreen;
using DORNEMEX.UI.Elements;

namespace DORNEMEX.UI.Screens.Common_Demo
{
	[System.Serializable]
	public class DemoInfo
	{
		public Persona persona;
		public EventInfo eventInfo;
		/// <summary>
		/// Copied into the track settings' custom_ai when this preset is chosen.
		/// </summary>
		public int speedRating;
	}

	// Source: Scene "UI_CommonDemo"
	public class Common_Demo : StandardScreen
	{
		/// <summary>
		/// Looked up in SS_Awake by the object name LoadingListener.
		/// </summary>
		public LoadingListener loadListener;

		// Inspector variables
		[SerializeField] private DemoInfo[] m_demo_info_options;
		/// <summary>
		/// Prompt i is labelled from demo option i and the i-th AI strength string.
		/// </summary>
		[SerializeField] private MUI_ButtonPrompt[] m_button_prompts;

		protected override void SS_Awake()
		{
			loadListener = GameObject.Find("LoadingListener").GetComponent<LoadingListener>();
			UI.UIWorld.UIW_UIWorld.ForceHideProfileBar();
			make_button_prompts();
		}

		protected override void SS_HandleButton( string id )
		{
			switch (id)
			{
				// The inspector array needs at least three entries to serve these three buttons.
				case "TRACK1":
					QueueNotification(new Common_DemoScreenRaceNotification(m_demo_info_options[0]));
					break;
				case "TRACK2":
					QueueNotification(new Common_DemoScreenRaceNotification(m_demo_info_options[1]));
					break;
				case "TRACK3":
					QueueNotification(new Common_DemoScreenRaceNotification(m_demo_info_options[2]));
					break;
				case "EXIT_GAME":
					QueueNotification(new Common_DemoScreenExitNotification());
					break;
			}
		}

		private void make_button_prompts()
		{
			// These strengths are for display only, next to each track name. The value actually
			// applied comes from each DemoInfo's speedRating.
			var custom_ai_list = new string[]{
				"90",
				"95",
				"100"
			};

			for ( int i = 0 ; i < m_button_prompts.Length ; ++i )
			{
				// A prompt beyond the option list or the strength list keeps its own text. For
				// example, with four prompts and three options, the fourth prompt is left
				// unchanged.
				DemoInfo demo = i < m_demo_info_options.Length ? m_demo_info_options[i] : null;
				string ai_strength = i < custom_ai_list.Length ? custom_ai_list[i] : string.Empty;

				if ( demo != null && ai_strength != string.Empty )
				{
					// For index 1 the label reads "<track name> (95)".
					m_button_prompts[i].buttonPromptText = string.Format("{0} ({1})", demo.eventInfo.track.trackName, ai_strength);
				}
			}
		}
	} // End Common_Demo class

	public class Common_DemoScreenCommand : ScreenCommand
	{
		public Common_DemoScreenCommand()
		{
		}
	} // End Common_DemoScreenCommand class

	public class Common_DemoScreenNotification : ScreenNotification
	{
		public Common_DemoScreenNotification()
		{
		}
	} // End Common_DemoScreenNotification class

	/// <summary>
	/// Carries the selected preset to the handler.
	/// </summary>
	public class Common_DemoScreenRaceNotification : Common_DemoScreenNotification
	{
		public DemoInfo demoInfo;

		public Common_DemoScreenRaceNotification( DemoInfo demo_info )
		{
			demoInfo = demo_info;
		}
	}

	public class Common_DemoScreenExitNotification : Common_DemoScreenNotification
	{
	} // End Common_DemoScreenExitNotification class

	public class Common_DemoScreenReturn : HandlerReturn
	{
		/// <summary>
		/// Set true by the exit notification and false by a race choice.
		/// </summary>
		public bool please_quit;
	} // Common_DemoScreenReturn class

	public class Common_DemoHandler : AScreenHandler<Common_DemoScreenCommand, Common_DemoScreenNotification>
	{
		public Common_DemoScreenReturn retval = new Common_DemoScreenReturn();
		public Common_DemoHandler() : base(typeof(Common_Demo).ToString())
		{
		}

		/// <summary>
		/// Exit runs for every notification, so a message of any other type also closes the screen,
		/// with please_quit left unchanged.
		/// </summary>
		protected override System.Collections.IEnumerator HandleNotify(Common_DemoScreenNotification msg)
		{
			if (msg is Common_DemoScreenRaceNotification)
			{
				var srn = (Common_DemoScreenRaceNotification)msg;

				var driverData = GameState.GSProxy.gameState.GetSelectedDrivers();
				// The player gets the persona's default car appearance.
				CarAppearanceId carAppearance = CarAppearanceManager.GetDefaultCarAppearanceForPersona(srn.demoInfo.persona.id);
				driverData.Set(DriverId.PLAYER, srn.demoInfo.persona.id, carAppearance);
				// The chosen event is stored in the global options hub, where
				// RaceLoaderConfigurator reads it back through GetEventInfo.
				DORNEMEX.GameState.Settings.DORNEMEXOptionsHub.GetGlobal().SetEventInfo(srn.demoInfo.eventInfo);

				// custom ai
				var trackSettings = GameState.GSProxy.gameState.GetTrackSettingsData();
				// Without track settings data the AI value is skipped, but the rest of the
				// selection still applies.
				if (trackSettings != null)
				{
					trackSettings.custom_ai = srn.demoInfo.speedRating;
				}

				retval.please_quit = false;
			}
			else if (msg is Common_DemoScreenExitNotification)
			{
				retval.please_quit = true;
			}

			Exit();
			yield break;
		}
	} // End Common_DemoHandler class
}
