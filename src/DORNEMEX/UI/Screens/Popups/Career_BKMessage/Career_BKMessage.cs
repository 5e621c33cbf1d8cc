/*
 * Shows the team message popup. "SetTextMessage" writes its text at once. Each transition runs the
 * base screen's transition first, then plays the popup's own animation on m_anim and waits for it.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Popups.Career_BKMessage
{
    /// <summary>
    /// Popup showing a message from the player's team. The handler fills the text through
    /// "SetTextMessage", empty when the message is a video played on accept.
    /// </summary>
    public class Career_BKMessage : AMachScreen
    {
        [SerializeField] private Text m_message_text;
        [SerializeField] private Animator m_anim;

        /// <summary>
        /// Names of the animation played with m_anim on show and on hide.
        /// </summary>
        private const string ANIM_TRANSITION_ON = "TransitionOn";
        private const string ANIM_TRANSITION_OFF = "TransitionOff";

        protected override void mach_init()
        {
            m_msg_handler_registry.RegisterImmediateAction<string>("SetTextMessage", set_text_message);
        }

        protected override IEnumerator mach_transition_on()
        {
            // The base transition completes before the popup's animation starts, so the two never
            // overlap.
            yield return base.mach_transition_on();
            DORNEMEXAnimator transition_on = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_ON);
            yield return m_anim_system.PlayTransition(transition_on);
        }

        protected override IEnumerator mach_transition_off()
        {
            yield return base.mach_transition_off();
            DORNEMEXAnimator transition_off = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_OFF);
            yield return m_anim_system.PlayTransition(transition_off);
        }

        private void set_text_message(string message)
        {
            m_message_text.text = message;
        }
    }
}
