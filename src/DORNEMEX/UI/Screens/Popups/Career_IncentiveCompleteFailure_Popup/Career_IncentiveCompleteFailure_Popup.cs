/*
 * Screen for the failed incentive-contract popup. It shows one sprite in the title image and plays
 * the TransitionOn and TransitionOff animator states after the base transitions. SetDisplay is a
 * coroutine action that takes the sprite, and the handler sends it before the screen transitions
 * on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Elements.MachElements;

namespace DORNEMEX.UI.Screens.Popups.Career_IncentiveCompleteFailure_Popup
{
    public class Career_IncentiveCompleteFailure_Popup : AMachScreen
    {
        [SerializeField] private Image m_title_image;

        [SerializeField] private Animator m_anim;

        private const string ANIM_TRANSITION_ON = "TransitionOn";
        private const string ANIM_TRANSITION_OFF = "TransitionOff";

        protected override void mach_init()
        {
            m_msg_handler_registry.RegisterAction<Sprite>("SetDisplay", set_display);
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

        private IEnumerator set_display(Sprite team_logo)
        {
            // The handler passes the team logo, and it goes into the title image, which is the
            // only image this screen holds.
            m_title_image.sprite = team_logo;
            yield break;
        }
    }
}
