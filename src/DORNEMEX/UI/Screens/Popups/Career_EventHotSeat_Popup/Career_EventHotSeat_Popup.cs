/*
 * Screen for the event hot-seat popup. It shows one event logo and plays the TransitionOn and
 * TransitionOff animator states after the base transitions. Its only message is SetDisplay, an
 * immediate action that takes an IEventInfo and copies its eventLogo into the image.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Popups.Career_EventHotSeat_Popup
{
    public class Career_EventHotSeat_Popup : AMachScreen
    {
        [SerializeField] private Image m_event_logo;
        [SerializeField] private Animator m_anim;
        
        private DORNEMEXAnimator m_waiting_animation;

        private const string ANIM_TRANSITION_ON = "TransitionOn";
        private const string ANIM_TRANSITION_OFF = "TransitionOff";
        protected override void mach_init()
        {
            m_msg_handler_registry.RegisterImmediateAction<IEventInfo>("SetDisplay",set_display);
        }

        protected override IEnumerator mach_transition_on()
        {
            yield return base.mach_transition_on();
            // Plays once, without looping, and only after the base transition has finished.
            DORNEMEXAnimator transition_on = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_ON, false);
            yield return m_anim_system.PlayTransition(transition_on);
        }

        protected override IEnumerator mach_transition_off()
        {
            yield return base.mach_transition_off();

            DORNEMEXAnimator transition_off = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_OFF, false);
            yield return m_anim_system.PlayTransition(transition_off);
        }

        /// <summary>
        /// The handler calls this synchronously from its mach_init, so the logo is set before the
        /// screen transitions on.
        /// </summary>
        private void set_display(IEventInfo eventInfo)
        {
            set_event_display(eventInfo);
        }
        private void set_event_display(IEventInfo eventInfo)
        {
            m_event_logo.sprite = eventInfo.eventLogo;
        }
    }
}
