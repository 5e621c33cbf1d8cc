/*
 * Draws the button-mapping popup. It exposes its header, body and button text plus two prompts as
 * named immediate actions for a handler to call through the screen. It also plays a one-shot
 * animator clip on entry and on exit. The actions are registered in mach_init, so they are
 * available only after initialization, and the names must match those the handler sends.
 */
using System.Collections;

using DORNEMEX.UI.MachUI;

using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Screens.Popups.Options_MapButton_Popup
{
	public class Options_MapButton_Popup : AMachScreen
	{
		[SerializeField] private Text m_header_text = null;
		[SerializeField] private Text m_body_text = null;
		[SerializeField] private Text m_button_text = null;
		[SerializeField] private UI.Elements.MUI_ButtonPrompt m_accept_button = null;
		[SerializeField] private UI.Elements.MUI_ButtonPrompt m_cancel_button = null;
		[SerializeField] private Animator m_anim = null;
		
		const string ANIM_TRANSITION_ON = "TransitionOn";
		const string ANIM_TRANSITION_OFF = "TransitionOff";
		
		const bool IS_SKIPPABLE	= false;
		const bool IS_LOOPING	= false;

		void set_title(string title)
		{
			m_header_text.text = title;
		}

		void set_body_text(string message)
		{
			m_body_text.text = message;
		}

		void set_button_text(string message)
		{
			m_button_text.text = message;
		}
		
		void display_accept_button(bool show)
		{
			// SetHidden takes the inverse flag, so true makes the prompt visible.
			m_accept_button.SetHidden(!show);
		}
		
		void display_cancel_button(bool show)
		{
			m_cancel_button.SetHidden(!show);
		}

		protected override void mach_init()
		{
			base.mach_init();

			m_msg_handler_registry.RegisterImmediateAction<string>("SetTitle", set_title);
			m_msg_handler_registry.RegisterImmediateAction<string>("SetBodyText", set_body_text);
			// The handler sends this exact name to fill m_button_text once the wait ends.
			m_msg_handler_registry.RegisterImmediateAction<string>("SetButtonText", set_button_text);
			m_msg_handler_registry.RegisterImmediateAction<bool>("DisplayAcceptButton", display_accept_button);
			m_msg_handler_registry.RegisterImmediateAction<bool>("DisplayCancelButton", display_cancel_button);
		}

		protected override IEnumerator mach_transition_on()
		{
			yield return base.mach_transition_on();
			// The clip plays only after the base transition completes; it is not skippable and not
			// looping.
			var transition_on = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_ON, IS_LOOPING);
			yield return m_anim_system.PlayTransition(transition_on, IS_SKIPPABLE);
		}

		protected override IEnumerator mach_transition_off()
		{
			yield return base.mach_transition_off();
			var transition_off = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_OFF, IS_LOOPING);
			yield return m_anim_system.PlayTransition(transition_off, IS_SKIPPABLE);
		}	
	}
}
