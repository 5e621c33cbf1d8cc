/*
 * Shows the incentive-contract result popup. Before the screen appears, it fetches the incentive
 * result from the career progress and sends it, with the result's own success flag, as
 * IncentiveCompleteDisplayParams. It then waits for the accept button. Cancel is read but does
 * nothing, so accept is the only way out. Transition off clears the blocking flag before the base
 * runs.
 */
using System.Collections;
using UnityEngine;
using DORNEMEX.UI.MachUI;
using DORNEMEX.GameState;

namespace DORNEMEX.UI.Screens.Popups.Career_IncentiveComplete_Popup
{
    public class Career_IncentiveComplete_PopupReturn : HandlerReturn
    {
    }

    public class Career_IncentiveComplete_PopupHandler : AMachScreenHandler<Career_IncentiveComplete_PopupReturn>
    {
        public Career_IncentiveComplete_PopupReturn retval = new Career_IncentiveComplete_PopupReturn();

        public Career_IncentiveComplete_PopupHandler() : base(typeof(Career_IncentiveComplete_Popup).ToString())
        {
        }

        protected override IEnumerator mach_transition_on()
        {
            var incentive_result = get_career_progress().GetIncentiveResult();
            // Yields on the screen action, so the display is filled before the base transition
            // shows it.
            yield return m_screen.DoAction("SetDisplay", new IncentiveCompleteDisplayParams(incentive_result, incentive_result.success));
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
                else if (m_input_state.CANCEL_BTN)
                {
                    //left blank to disable cancel.
                }
                yield return null;
            }
            yield break;
        }

        protected override IEnumerator mach_transition_off()
        {
            // Cleared before the base transition runs, as in the failure popup.
            m_should_block_on_transtion_off = false;

            yield return base.mach_transition_off();
        }

        public override Career_IncentiveComplete_PopupReturn GetExitValue()
        {
            return new Career_IncentiveComplete_PopupReturn();
        }

        private ICareerProgress get_career_progress()
        {
            // Read fresh through GSProxy on each call rather than cached.
            return GSProxy.gameState.GetCareerProgress();
        }
    }
}
