/*
 * Shows two legal texts on one screen and scrolls them when asked. mach_init copies each
 * TextAsset's text into its Text body, registers the ScrollLegalDown and ScrollLegalUp actions
 * that the handler sends by name, and hands the shared animation system to the scroller. Each
 * transition first runs the base transition and then plays the matching Animator state through the
 * animation system.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using DORNEMEX.UI.Screens.Popups.MachPopup;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Elements;

namespace DORNEMEX.UI.Screens.Options_MachLegal
{
    public class Options_MachLegal : AMachScreen
    {
        [SerializeField] TextAsset m_legal1_document;
        [SerializeField] TextAsset m_legal2_document;
        [SerializeField] Text m_cur_legal1_body;
        [SerializeField] Text m_cur_legal2_body;
        [SerializeField] MachTextScroller m_legal_scroller;
        [SerializeField] Animator m_anim;

        private const String ANIM_TRANSITION_ON = "TransitionOn";
        private const String ANIM_TRANSITION_OFF = "TransitionOff";

        #region Message handlers
        /// <summary>
        /// Calls the scroller and ends at once, so a DoAction on this message finishes without
        /// waiting for any scroll animation.
        /// </summary>
        private IEnumerator scroll_legal_down()
        {
            m_legal_scroller.ScrollDown();
            yield break;
        }

        private IEnumerator scroll_legal_up()
        {
            m_legal_scroller.ScrollUp();
            yield break;
        }
        #endregion

        protected override void mach_init()
        {
            m_cur_legal1_body.text = m_legal1_document.text;
            m_cur_legal2_body.text = m_legal2_document.text;
            m_msg_handler_registry.RegisterAction("ScrollLegalDown", scroll_legal_down);
            m_msg_handler_registry.RegisterAction("ScrollLegalUp", scroll_legal_up);
            m_legal_scroller.Initialize(m_anim_system);
        }

        protected override IEnumerator mach_transition_on()
        {
            yield return base.mach_transition_on();

            // The state names in the constants must match states of the Animator assigned to
            // m_anim.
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
