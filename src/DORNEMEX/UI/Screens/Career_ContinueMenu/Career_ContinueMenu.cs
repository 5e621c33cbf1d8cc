/*
 * Shows a two-item vertical menu (continue or reset career) and drives it from input. The screen
 * builds the items in mach_init and exposes SelectUp, SelectDown and GetSelectedPayload through
 * its message registry. The handler reads input each frame, calls those messages by name, and
 * compares the returned payload with the label constants, so each label is also its item's
 * payload. Resetting goes through a confirmation popup and waits for GSProxy.ResetCareerData
 * before exiting forward. Cancel exits with next_state left false.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.GameState;
using System.Xml.Serialization;
using DORNEMEX.UI.ElementControllers;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.MachUI;
using DORNEMEX.Types;
using DORNEMEX.UI.Screens.Popups.MachPopup;

namespace DORNEMEX.UI.Screens.Career_ContinueMenu {
	public class Career_ContinueMenu : AMachScreen {
		[SerializeField]
		private MachBasicVerticalMenuController m_vertical_menu;
		[SerializeField]
		private MachVerticalMenuButtonVisualElement m_button_prefab;
		[SerializeField]
		private Transform m_button_attach_point;
		/// <summary>
		/// These strings are both the visible labels and the payloads the handler compares against,
		/// so changing one changes what the handler matches.
		/// </summary>
		public const string CONTINUE_LABEL = "CONTINUE CAREER";
		public const string DELETE_LABEL = "RESET CAREER";
		private IEnumerator select_up() {
			yield return m_vertical_menu.SelectUp();
		}
		private IEnumerator select_down() {
			yield return m_vertical_menu.SelectDown();
		}
		private string get_selected_payload() {
			return m_vertical_menu.GetSelectedPayload<string>();
		}
		/// <summary>
		/// Creates one button visual under m_button_attach_point, then sets zero local position and
		/// unit scale after reparenting so it sits exactly at the attach point.
		/// </summary>
		private void instantiate_vertical_button() {
			MachVerticalMenuButtonVisualElement elem = UnityEngine.Object.Instantiate(m_button_prefab);
			elem.transform.SetParent( m_button_attach_point );
			elem.transform.localPosition = Vector3.zero;
			elem.transform.localScale = Vector3.one;
		}
		/// <summary>
		/// Spawns a button visual and returns a data element whose payload is its own label, which
		/// is what get_selected_payload later hands back.
		/// </summary>
		private MachBasicMenuDataElement make_data_element( string label ) {
			instantiate_vertical_button();
			MachBasicMenuDataElement element = new MachBasicMenuDataElement( label );
			element.SetPayload( label );
			return element;
		}

		#region MachScreen overrides
		protected override IEnumerator mach_transition_on() {
			yield return m_vertical_menu.TransitionOn();
		}
		protected override IEnumerator mach_transition_off() {
			yield return m_vertical_menu.TransitionOff();
		}
		protected override void mach_init() {
			m_msg_handler_registry.RegisterAction("SelectDown", new MessageHandlerRegistry.CrtAction(select_down));
			m_msg_handler_registry.RegisterAction("SelectUp", new MessageHandlerRegistry.CrtAction(select_up));
			m_msg_handler_registry.RegisterRequest<string>("GetSelectedPayload", new Func<string>(get_selected_payload));

			List<MachBasicMenuDataElement> elements = new List<MachBasicMenuDataElement>();
			elements.Add( make_data_element(CONTINUE_LABEL) );
			elements.Add( make_data_element(DELETE_LABEL ) );

			// The first item, CONTINUE CAREER, is the one selected at start.
			string first = elements[0].GetId();
			m_vertical_menu.Initialize( elements, first, m_anim_system );
		}
		#endregion
	}

	public class Career_ContinueMenuReturn : HandlerReturn {
		public bool next_state;
	}

	public class Career_ContinueMenuHandler : AMachScreenHandler<Career_ContinueMenuReturn> {
		#region public methods
		public Career_ContinueMenuHandler() : base(typeof(Career_ContinueMenu).ToString()) { }
		#endregion

		#region MachScreenHandler overrides
		/// <summary>
		/// Branches are tried in the order accept, cancel, up, down, and only one is handled per
		/// pass. Only the idle branch yields a bare frame; the others wait on the action they
		/// start.
		/// </summary>
		protected override IEnumerator mach_update() {
			bool should_exit = false;
			while (!should_exit) {
				if ( m_input_state.ACCEPT_BTN ) {
					ClearInput();
					string payload = m_screen.GetValue<string>("GetSelectedPayload");
					if ( payload == Career_ContinueMenu.CONTINUE_LABEL ) {
						yield return exit_to_next_screen();
						// Set on both forward exits after the return value is stored; the cancel
						// path leaves it untouched.
						m_trans_off_waits_for_next_screen = false;
						should_exit = true;
					} else if ( payload == Career_ContinueMenu.DELETE_LABEL ) {
						UISoundPlayer.PlayWarning();
						MachPopupHandler popupHandler = new MachPopupHandler("RESET CAREER", "Would you like to reset your career and lose all progress made?", "Accept", "Cancel", true );
						// Waits for the popup to close; declining leaves should_exit false, so the
						// menu keeps running.
						yield return MachUIWindowManager.DoScreen(popupHandler);

						if (popupHandler.GetReturnValue().accept) {
							// The reset is fully awaited before the forward return value is set.
							yield return GSProxy.ResetCareerData();
							yield return exit_to_next_screen();
							m_trans_off_waits_for_next_screen = false;
							should_exit = true;
						}
					}
				} else if ( m_input_state.CANCEL_BTN ) {
					ClearInput();
					// A fresh return value leaves next_state false, which marks a backward exit,
					// unlike the true set by exit_to_next_screen.
					SetReturnValue( new Career_ContinueMenuReturn() );
					should_exit = true;
				} else if ( m_input_state.UP ) {
					ClearInput();
					yield return m_screen.DoAction( "SelectUp" );					
				} else if ( m_input_state.DOWN ) {
					ClearInput();
					yield return m_screen.DoAction( "SelectDown" );
				} else {
					yield return null;
				}
			}
		}
		#endregion


		#region private methods
		private IEnumerator exit_to_next_screen() {
			Career_ContinueMenuReturn retval = new Career_ContinueMenuReturn();
			retval.next_state = true;
			this.SetReturnValue( retval );
			yield break;
		}
		#endregion

		#region AMachScreenHandler overrides
		/// <summary>
		/// Default exit value, with next_state false.
		/// </summary>
		public override Career_ContinueMenuReturn GetExitValue () { return new Career_ContinueMenuReturn(); }
		#endregion
	}
}
