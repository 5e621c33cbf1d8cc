/*
 * Lets the player enter a date of birth with month, day and year selectors and stores whether that
 * date passes the age gate. The screen builds the selectors around AgeGate's default birthday,
 * answers value requests and carries out navigation messages, while the handler drives it from
 * input. Up and down move focus; left and right change a value and then resize the day list to the
 * chosen month. Accepting asks for confirmation, records the age check for the entered date in the
 * player settings and saves. Cancelling asks whether to drop the changes and exits without saving.
 */
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.MachUI;
using UnityEngine;
using UnityEngine.UI;
using DORNEMEX.UI.Screens.Popups.MachPopup;
using DORNEMEX.GameState;
using System;
using DORNEMEX.Utility;
using DORNEMEX.Utility.MemCard;

namespace DORNEMEX.UI.Screens.Options_AgeVerification
{
	//--------------------------------------------------------------------
	public class Options_AgeVerification : AMachScreen
	{	[SerializeField] MachBasicVerticalListController m_race_settings_controller;

		/// <summary>
		/// These ids serve both to build the three selectors and to read their payloads back.
		/// </summary>
		const string MONTH_ID = "Month";
		const string DAY_ID   = "Day";
		const string YEAR_ID  = "Year";
		
		//----------------------------------------------------------------
		IEnumerator select_up ()
		{
			yield return m_race_settings_controller.SelectUp ();
		}
		//----------------------------------------------------------------
		IEnumerator select_down ()
		{
			yield return m_race_settings_controller.SelectDown ();
		}
		//----------------------------------------------------------------
		IEnumerator select_left ()
		{
			yield return m_race_settings_controller.SelectLeft ();
		}
		//----------------------------------------------------------------
		IEnumerator select_right ()
		{
			yield return m_race_settings_controller.SelectRight ();
		}
		//----------------------------------------------------------------
		int get_payload_by_id (string id)
		{
			return m_race_settings_controller.GetPayloadById<int> (id);
		}
		//----------------------------------------------------------------
		int get_month ()
		{
			// The month default is stored as Month - 1 and this adds 1 back, so the selector works
			// zero-based while DateTime gets 1 to 12. A default of March is stored as 2 and read
			// back as 3.
			return m_race_settings_controller.GetPayloadById<int> (MONTH_ID) + 1;
		}
		//----------------------------------------------------------------
		int get_day ()
		{
			return m_race_settings_controller.GetPayloadById<int> (DAY_ID);
		}
		//----------------------------------------------------------------
		int get_year ()
		{
			return m_race_settings_controller.GetPayloadById<int> (YEAR_ID);
		}
		//----------------------------------------------------------------
		IEnumerator set_day_list ()
		{
			// Limits the day selector to the chosen month's length, for example 29 choices for
			// February 2000 and 28 for February 2001. DateTime.DaysInMonth throws if the year or
			// month is outside its valid range.
			int target_day_count = DateTime.DaysInMonth (get_year (), get_month ());
			m_race_settings_controller.SetSubControlNumberOfChoices (DAY_ID, target_day_count);

			yield break;
		}
		//----------------------------------------------------------------
		void init_settings_controller ()
		{
			string[] month_names = new string[] {
			"January",
			"February",
			"March",
			"April",
			"May",
			"June",
			"July",
			"August",
			"September",
			"October",
			"November",
			"December"
		};

			List<MachVListSubDataElement> data = new List<MachVListSubDataElement> ();

			DateTime default_bday = AgeGate.GetDefaultBirthday ();

			data.Add (MachDataElementUtil.MakeVListSubDataElement (
							MONTH_ID, MachDataElementUtil.CreateControlNodes (month_names),
							(default_bday.Month - 1).ToString ()));

			// The day list starts with the arguments 1, 31, 1 here and is cut to the month's real
			// length by SetDayList, which the handler runs before the first transition.
			data.Add (MachDataElementUtil.MakeVListSubDataElement (
							DAY_ID, MachDataElementUtil.CreateControlNodes (1, 31, 1),
							default_bday.Day.ToString ()));

			// Years run from 125 years before the default birthday's year up to that year, which
			// is also preselected.
			data.Add (MachDataElementUtil.MakeVListSubDataElement (
						YEAR_ID, MachDataElementUtil.CreateControlNodes (default_bday.Year - 125, default_bday.Year, 1),
						default_bday.Year.ToString ()));

			// Focus starts on the first selector added, the month.
			string start_id = data [0].GetId ();

			m_race_settings_controller.Initialize (data, start_id, m_anim_system);
		}

		[SerializeField] Animator m_anim;
		const string ANIM_TRANSITION_ON = "TransitionOn";
		const string ANIM_TRANSITION_OFF = "TransitionOff";

		protected override void mach_init ()
		{
			init_settings_controller ();

			// Up and Down change the focus
			m_msg_handler_registry.RegisterAction ("SelectUp", select_up);
			m_msg_handler_registry.RegisterAction ("SelectDown", select_down);

			// Left and right change values
			m_msg_handler_registry.RegisterAction ("SelectLeft", select_left);
			m_msg_handler_registry.RegisterAction ("SelectRight", select_right);

			// Requests for current dropdown information
			m_msg_handler_registry.RegisterRequest<string, int> ("GetPayloadById", get_payload_by_id);
			m_msg_handler_registry.RegisterRequest<int> ("GetMonth", get_month);
			m_msg_handler_registry.RegisterRequest<int> ("GetDay", get_day);
			m_msg_handler_registry.RegisterRequest<int> ("GetYear", get_year);
			m_msg_handler_registry.RegisterAction ("SetDayList", set_day_list);
		}

		protected override IEnumerator mach_transition_on ()
		{
			yield return base.mach_transition_on ();
			DORNEMEXAnimator transition_on = new DORNEMEXAnimator (m_anim, ANIM_TRANSITION_ON, false);
			yield return m_anim_system.PlayTransition (transition_on, false);
		}

		protected override IEnumerator mach_transition_off ()
		{
			yield return base.mach_transition_off ();
			DORNEMEXAnimator transition_off = new DORNEMEXAnimator (m_anim, ANIM_TRANSITION_OFF, false);
			yield return m_anim_system.PlayTransition (transition_off, false);
		}
	}

	//--------------------------------------------------------------------
	public class Options_AgeVerificationReturn : HandlerReturn
	{
		public enum ReturnValue
		{
			EXIT,
			NONE
		}

		/// <summary>
		/// A fresh instance defaults to EXIT, the first enum member, so GetExitValue also reports
		/// EXIT.
		/// </summary>
		public ReturnValue selection;
	}

	//--------------------------------------------------------------------
	public class Options_AgeVerificationHandler : AMachScreenHandler<Options_AgeVerificationReturn>
	{
		//----------------------------------------------------------------
		public Options_AgeVerificationHandler () : base (typeof(Options_AgeVerification).ToString ())
		{
		}		
		
		//----------------------------------------------------------------
		protected override IEnumerator mach_transition_on ()
		{
			// Resizes the day list before the screen is shown, so the first day choices match the
			// default month and year.
			yield return m_screen.DoAction ("SetDayList");
			yield return base.mach_transition_on ();
		}

		protected override IEnumerator mach_update ()
		{
			bool should_exit = false;

			while (!should_exit) {
				// Each pass handles at most one input and then waits a frame at the bottom.
				if (m_input_state.ACCEPT_BTN) {
					ClearInput ();

					MachPopupHandler popupHandler = new MachPopupHandler ("CHANGE DATE OF BIRTH", "Are you sure?", "Yes", "No", true);
					yield return MachUIWindowManager.DoScreen (popupHandler);
					// Only Yes changes anything. No returns to the loop with the entered values
					// kept.
					if (popupHandler.GetReturnValue ().accept)
					{
						var player_settings_data = GSProxy.playerState.GetSettingsData ();
						if (player_settings_data != null)
						{
							// new DateTime throws for a day past the month's end, and the day list
							// is resized after each value change to follow the month.
							DateTime entered_birthday = new DateTime (m_screen.GetValue<int> ("GetYear"),
								m_screen.GetValue<int> ("GetMonth"), m_screen.GetValue<int> ("GetDay"));

							// The stored flag is whatever IsValidAge returns, so a date that fails
							// clears an earlier verification.
							player_settings_data.playerAgeIsVerified = AgeGate.IsValidAge(entered_birthday);
						}

						// Saving runs after Yes even when no settings data was found, and the
						// screen then exits with EXIT.
						yield return MemCardSystem.Save ();
						should_exit = exit_screen (Options_AgeVerificationReturn.ReturnValue.EXIT);
					}
				} else if (m_input_state.CANCEL_BTN) {
					ClearInput ();

					MachPopupHandler popupHandler = new MachPopupHandler ("LOSE CHANGES", "Would you like to lose all changes made?", "Yes", "No", true);
					yield return MachUIWindowManager.DoScreen (popupHandler);
					if (popupHandler.GetReturnValue ().accept) {
						// Confirming leaves without writing the flag or saving; declining keeps
						// the screen open.
						should_exit = exit_screen (Options_AgeVerificationReturn.ReturnValue.EXIT);
					}

				} else if (m_input_state.UP) {
					yield return m_screen.DoAction ("SelectUp");
				} else if (m_input_state.DOWN) {
					yield return m_screen.DoAction ("SelectDown");
				} else if (m_input_state.RIGHT) {
					yield return m_screen.DoAction ("SelectRight");
					// Left and right can change the month or year, so the day count is recomputed
					// after each. Up and down only move focus and skip this.
					yield return m_screen.DoAction ("SetDayList");
				} else if (m_input_state.LEFT) {
					yield return m_screen.DoAction ("SelectLeft");
					yield return m_screen.DoAction ("SetDayList");
				}

				yield return null;
			}
		}

		public override Options_AgeVerificationReturn GetExitValue ()
		{
			return new Options_AgeVerificationReturn ();
		}

		/// <summary>
		/// Always returns true, so callers can assign the result straight to should_exit.
		/// </summary>
		bool exit_screen (Options_AgeVerificationReturn.ReturnValue return_value)
		{
			// Create return value
			Options_AgeVerificationReturn retVal = new Options_AgeVerificationReturn ();
			retVal.selection = return_value;
			SetReturnValue (retVal);

			// Exit Screen
			return true;
		}
	}
}
