/*
 * Title screen that plays its On and Off animator states as transitions and shows the build date
 * and time outside release builds. When told through SetAllowEntry, it switches between the accept
 * prompt and a no-valid-controller message.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Common_MachTitle
{
    public class Common_MachTitle : AMachScreen
    {
        [SerializeField]
        private Animator m_title_screen;

        [SerializeField]
        private GameObject m_exit_button;
        
        [SerializeField]
        private GameObject m_accept_button;

        [SerializeField]
        private GameObject m_no_valid_controller_msg;

        [SerializeField]
        private Text m_build_info;
        
        private const string ANIM_TRANSITION_ON = "On";
        private const string ANIM_TRANSITION_OFF = "Off";

        /// <summary>
        /// Either object may be unassigned, and each is toggled only when present. When both exist,
        /// they show opposite states.
        /// </summary>
        private void set_allow_entry(bool can_enter)
        {
            if (m_no_valid_controller_msg != null)
            {
                m_no_valid_controller_msg.SetActive(!can_enter);
            }
            if (m_accept_button != null)
            {
                m_accept_button.SetActive(can_enter);
            }
        }

        protected override IEnumerator mach_transition_on()
        {
            // The animator and state name are handed to the animation system, and the coroutine
            // waits on the transition it plays.
            DORNEMEXAnimator transition_on = 
                new DORNEMEXAnimator(m_title_screen, ANIM_TRANSITION_ON);
                
            yield return m_anim_system.PlayTransition(transition_on);
        }

        protected override IEnumerator mach_transition_off()
        {
            DORNEMEXAnimator transition_off =
                new DORNEMEXAnimator(m_title_screen, ANIM_TRANSITION_OFF);

            yield return m_anim_system.PlayTransition(transition_off);
        }

        protected override void mach_init()
        {
            if (Policy.IsReleaseBuild())
            {
                if (m_build_info != null)
                {
                    m_build_info.gameObject.SetActive(false);
                }
            }
            else
            {
                // Outside release builds the text is written without a null check, so the field
                // must be assigned there.
                System.DateTime buildDateTime = Version.GetBuildDateTime();   
                m_build_info.text = string.Format("Built: {0}  {1}",
                                                 buildDateTime.ToShortDateString(),
                                                 buildDateTime.ToShortTimeString());
            }

            // Lets a handler switch between the accept prompt and the no-valid-controller message.
            m_msg_handler_registry.RegisterImmediateAction<bool>("SetAllowEntry", set_allow_entry);
        }
    }
}
