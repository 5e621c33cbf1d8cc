/*
 * Screen side of the offer-check popup. It shows the week number and loops a waiting animation
 * while the search runs. When the search ends it stops the loop, hides the dots and writes a
 * coloured result line. mach_init clears the offer text, builds the looping animator once and
 * registers three messages by name: SetWeek as an immediate action, and PlayWaiting and EndWaiting
 * as coroutine actions. Transitions run the base first and then the matching Animator state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Popups.Career_CheckingOffer_Popup
{
    public class Career_CheckingOffer_Popup : AMachScreen
    {
        [SerializeField] private Text m_week_text;
        [SerializeField] private Text m_offer_text;
        [SerializeField] private GameObject m_dots;
        [SerializeField] private Animator m_anim;

        /// <summary>
        /// Built once in mach_init with looping on, so play_waiting_animation and
        /// end_waiting_animation start and stop the same instance.
        /// </summary>
        private DORNEMEXAnimator m_waiting_animation;

        private const string ANIM_TRANSITION_ON = "TransitionOn";
        private const string ANIM_TRANSITION_OFF = "TransitionOff";
        private const string ANIM_WAITING = "Waiting";

        protected override void mach_init()
        {
            // Cleared so that no result shows until EndWaiting fills it in.
            m_offer_text.text = string.Empty;

            bool loop = true;
            m_waiting_animation = new DORNEMEXAnimator(m_anim, ANIM_WAITING, loop);

            m_msg_handler_registry.RegisterImmediateAction<int>("SetWeek", set_week);
            m_msg_handler_registry.RegisterAction("PlayWaiting", play_waiting_animation);
            m_msg_handler_registry.RegisterAction<bool>("EndWaiting", end_waiting_animation);
        }

        protected override IEnumerator mach_transition_on()
        {
            yield return base.mach_transition_on();

            DORNEMEXAnimator transition_on = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_ON, false);
            yield return m_anim_system.PlayTransition(transition_on);
        }

        protected override IEnumerator mach_transition_off()
        {
            yield return base.mach_transition_off();

            DORNEMEXAnimator transition_off = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_OFF, false);
            yield return m_anim_system.PlayTransition(transition_off);
        }

        private IEnumerator play_waiting_animation()
        {
            m_anim_system.PlayDecoration(m_waiting_animation);
            yield break;
        }

        private IEnumerator end_waiting_animation(bool found)
        {
            m_anim_system.StopDecoration(m_waiting_animation);
            m_dots.SetActive(false);
            // found true gives OFFER RECEIVED and false gives NO OFFER, each wrapped in a
            // rich-text color tag.
            m_offer_text.text = found ? "<color=#79B80FFF>OFFER RECEIVED</color>" : "<color=#C8C8C8FF>NO OFFER</color>";

            yield break;
        }

        private void set_week(int week_number)
        {
            // For example, week_number 3 gives "Week 3".
            m_week_text.text = "Week " + week_number.ToString();
        }
    }
}
