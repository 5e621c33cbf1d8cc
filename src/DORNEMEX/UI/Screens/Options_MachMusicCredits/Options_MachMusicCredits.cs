/*
 * Shows the music credits screen, which needs no setup and only animates in and out. Each
 * transition first runs the base transition and then plays the TransitionOn or TransitionOff state
 * of the assigned Animator through the shared animation system. Those state names must therefore
 * exist in that Animator.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using DORNEMEX.UI.Screens.Popups.MachPopup;
using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Options_MachMusicCredits
{
    public class Options_MachMusicCredits : AMachScreen
    {
        [SerializeField] Animator m_anim;

        private const String ANIM_TRANSITION_ON = "TransitionOn";
        private const String ANIM_TRANSITION_OFF = "TransitionOff";

        protected override void mach_init()
        {
        }

        protected override IEnumerator mach_transition_on()
        {
            yield return base.mach_transition_on();

            DORNEMEXAnimator transition_on = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_ON);
            yield return m_anim_system.PlayTransition(transition_on);
            yield break;
        }

        protected override IEnumerator mach_transition_off()
        {
            yield return base.mach_transition_off();

            DORNEMEXAnimator transition_off = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_OFF);
            yield return m_anim_system.PlayTransition(transition_off);
            yield break;
        }
    }
}
