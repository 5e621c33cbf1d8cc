/*
 * Shows the failed incentive popup. Before the screen appears, it reads the incentive result from
 * the career progress in the global game state and sends the team logo to the screen. It then
 * waits for accept. The return type carries no data, and transition off clears the blocking flag
 * before the base runs.
 */
using System.Collections;
using UnityEngine;
using DORNEMEX.UI.MachUI;
using DORNEMEX.GameState;
using DORNEMEX.UI.Elements.MachElements;

namespace DORNEMEX.UI.Screens.Popups.Career_IncentiveCompleteFailure_Popup
{
    public class Career_IncentiveCompleteFailure_PopupReturn : HandlerReturn
    {
    }

    public class Career_IncentiveCompleteFailure_PopupHandler : AMachScreenHandler<Career_IncentiveCompleteFailure_PopupReturn>
    {
        public Career_IncentiveCompleteFailure_PopupReturn retval = new Career_IncentiveCompleteFailure_PopupReturn();

        public Career_IncentiveCompleteFailure_PopupHandler() : base(typeof(Career_IncentiveCompleteFailure_Popup).ToString())
        {
        }

        protected override IEnumerator mach_transition_on()
        {
            // Read when the popup transitions on rather than in the constructor, so it reflects
            // career progress at that moment.
            var incentive_result = get_career_progress().GetIncentiveResult();
            yield return m_screen.DoAction("SetDisplay", incentive_result.teamLogo);
            yield return base.mach_transition_on();
        }

        protected override IEnumerator mach_update()
        {
            bool exit = false;
            while (!exit)
            {
                // Accept is the only input checked, so cancel does not close this popup.
                if (m_input_state.ACCEPT_BTN)
                {
                    exit = true;
                }
                yield return null;
            }
            yield break;
        }

        protected override IEnumerator mach_transition_off()
        {
            m_should_block_on_transtion_off = false;

            yield return base.mach_transition_off();
        }

        public override Career_IncentiveCompleteFailure_PopupReturn GetExitValue()
        {
            return new Career_IncentiveCompleteFailure_PopupReturn();
        }

        /// <summary>
        /// Goes through GSProxy on each call, so the handler keeps no reference to the career
        /// progress.
        /// </summary>
        private ICareerProgress get_career_progress()
        {
            return GSProxy.gameState.GetCareerProgress();
        }
    }
}
