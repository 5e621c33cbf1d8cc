/*
 * Fills and animates a social-post popup that shows either a text message or a video panel beside
 * a driver's headshot, name and handle. mach_init registers three immediate actions and writes the
 * player's handle once, from player 0's name with a leading "@". The handler then picks the mode
 * with "SetDisplay", supplies the driver with "SetDriver" and, for text posts, the body with
 * "SetTextMessage".
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace DORNEMEX.UI.Screens.Popups.Career_Tweet_Popup {
	public class Career_Tweet_Popup : DORNEMEX.UI.MachUI.AMachScreen {

		//--UI Components---------------------------------------------------------
		[SerializeField]
		private UnityEngine.UI.Image m_driver_headshot;
		[SerializeField]
		private UnityEngine.UI.Text m_driver_name;
		[SerializeField]
		private UnityEngine.UI.Text m_driver_twitter_handle;
		[SerializeField]
		private GameObject m_text_display;
		[SerializeField]
		private UnityEngine.UI.Text m_text_body_text;
		[SerializeField]
		private GameObject m_video_display;
		[SerializeField]
		private UnityEngine.UI.Text m_player_twitter_handle;
		[SerializeField]
		private DORNEMEX.UI.Elements.MUI_ButtonPrompt m_accept_button;
		[SerializeField]
		private DORNEMEX.UI.Elements.MUI_ButtonPrompt m_back_button;
		[SerializeField]
		private Animator m_anim;
		//------------------------------------------------------------------------

		//Transition constants
		private const string ANIM_TRANSITION_ON = "TransitionOn";
		private const string ANIM_TRANSITION_OFF = "TransitionOff";
		private const bool IS_SKIPPABLE = false;
		private const bool IS_LOOPING = false;

		// start of private constant areas

		private const float SPACE_AROUND_MESSAGE = 26f;

		// end of private constant areas

		protected override void mach_init() {
			base.mach_init();

			m_msg_handler_registry.RegisterImmediateAction<bool>( "SetDisplay", set_display_state );
			m_msg_handler_registry.RegisterImmediateAction<IPersona>( "SetDriver", set_driver_display );
			m_msg_handler_registry.RegisterImmediateAction<string>( "SetTextMessage", set_text_body );

			m_player_twitter_handle.text = "@" + DORNEMEX.GameState.GSProxy.GetPlayerName(0);
		}

		protected override IEnumerator mach_transition_on() {
			yield return base.mach_transition_on();

			DORNEMEXAnimator transition_on = new DORNEMEXAnimator( m_anim, ANIM_TRANSITION_ON, IS_LOOPING );
			yield return m_anim_system.PlayTransition( transition_on, IS_SKIPPABLE );
		}

		protected override IEnumerator mach_transition_off() {
			yield return base.mach_transition_off();

			DORNEMEXAnimator transition_off = new DORNEMEXAnimator( m_anim, ANIM_TRANSITION_OFF, IS_LOOPING );
			yield return m_anim_system.PlayTransition( transition_off, IS_SKIPPABLE );
		}

		/// <summary>
		/// Exactly one of the two panels is active. Video mode shows the back prompt and labels
		/// accept "Play"; text mode hides back and labels accept "Continue".
		/// </summary>
		private void set_display_state(bool is_video) {
			m_video_display.SetActive(is_video);
			m_text_display.SetActive(!is_video);
			if (is_video) {
				m_back_button.SetHidden(false);
				m_accept_button.SetButtonPromptText("Play");
			} else {
				m_back_button.SetHidden(true);
				m_accept_button.SetButtonPromptText("Continue");
			}
		}

		private void set_text_body(string text_message) {
			m_text_body_text.text = text_message;
		}

		private void set_driver_display(IPersona driver) {
			// The headshot sprite is looked up in PersonaAssetWarehouse for the given persona; the
			// name and handle are copied as they are.
			m_driver_headshot.sprite = PersonaAssetWarehouse.GetHeadshot(driver);
			m_driver_name.text = driver.driverName;
			m_driver_twitter_handle.text = driver.twitterHandle;
		}
	}
}
