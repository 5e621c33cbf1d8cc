/*
 * Shows the event hot-seat popup for one event and closes it when accept is pressed. mach_init
 * stores the empty return object and sends the event to the screen at once, so the logo is set
 * before the screen transitions on. mach_update polls input once per frame. Transition off clears
 * the blocking flag before the base runs.
 */
using System.Collections;
using UnityEngine;
using DORNEMEX.UI.MachUI;
using DORNEMEX.GameState;

namespace DORNEMEX.UI.Screens.Popups.Career_EventHotSeat_Popup
{
    public class Career_EventHotSeat_PopupReturn : HandlerReturn
    {
    }

    public class Career_EventHotSeat_PopupHandler : AMachScreenHandler<Career_EventHotSeat_PopupReturn>
    {
        private Career_EventHotSeat_PopupReturn retval = new Career_EventHotSeat_PopupReturn();
        private IEventInfo m_event_info;

        public Career_EventHotSeat_PopupHandler(IEventInfo eventInfo) : base(typeof(Career_EventHotSeat_Popup).ToString())
        {
            m_event_info = eventInfo;
        }

        protected override void mach_init()
        {
            base.mach_init();

            // The return object has no fields, so storing it this early carries no result.
            SetReturnValue(retval);
            m_screen.DoImmediateAction("SetDisplay", m_event_info);
        }

        protected override IEnumerator mach_transition_on()
        {
            yield return base.mach_transition_on();
             
         }

        protected override IEnumerator mach_update()
        {
            
            bool exit = false;
            while (!exit)
            {
                if (m_input_state.ACCEPT_BTN)
                {
                    exit = true;
                }
                // Yielding null waits one frame, so the button state is read again on the next
                // frame rather than in a tight loop.
                yield return null;
            }
            yield break;
        }

        protected override IEnumerator mach_transition_off()
        {
            // Fixed at false here, while the tweet popup takes this value from its constructor.
            m_should_block_on_transtion_off = false;

            yield return base.mach_transition_off();
        }

        public override Career_EventHotSeat_PopupReturn GetExitValue()
        {
          
            return new Career_EventHotSeat_PopupReturn();
        }

    }
}
