/*
 * Drives the race results screen for one event. On transition it gathers the player's participant
 * id, the event's results and the event logo from season progress, pushes them to the screen, and
 * then loops on input until the player leaves. Up and down scroll the list, and the loop waits for
 * each scroll to finish. Cancel and accept both simply end the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DORNEMEX.GameState;
using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Common_MachRaceResults
{
    public class Common_MachRaceResultsReturn : HandlerReturn
    {
    }

    public class Common_MachRaceResultsHandler : AMachScreenHandler<Common_MachRaceResultsReturn>
    {
        private int m_event_idx;
        private ISeasonProgress m_sp;
        private ISeasonProgressViewModel m_spvm;

        /// <summary>
        /// Takes season progress and its view model from the global game state, where the other
        /// constructor receives them as arguments.
        /// </summary>
        public Common_MachRaceResultsHandler(int event_index) :
            base(typeof (Common_MachRaceResults).ToString())
        {
            m_event_idx = event_index;

            m_sp = GSProxy.gameState.GetSeasonProgress();
            m_spvm = GSProxy.gameState.GetSeasonProgressViewModel();
        }

        public Common_MachRaceResultsHandler(int event_index, ISeasonProgress season_progress,
                                             ISeasonProgressViewModel season_progress_viewer) :
            base(typeof (Common_MachRaceResults).ToString())
        {
            m_event_idx = event_index;
            m_sp = season_progress;
            m_spvm = season_progress_viewer;
        }

        protected override IEnumerator mach_transition_on()
        {
            // Results and logo are sent before the base transition runs, so the list is already
            // built when that transition plays.
            m_screen.DoImmediateAction("SetEventIndex", new RaceResultsParams(
                                           m_sp.GetPlayerParticipantId(), m_spvm.GetEventResults(m_event_idx)));
            m_screen.DoImmediateAction("SetEventDisplay", m_sp.GetSeasonInfo().seasonEventList[m_event_idx].eventInfo.eventLogo);
            yield return base.mach_transition_on();
        }

        protected override IEnumerator mach_update()
        {
            bool should_exit = false;
            while (!should_exit)
            {
                if (m_input_state.UP)
                {
                    // Input is cleared before the action so the same press is not handled again on
                    // the next pass.
                    ClearInput();
                    yield return m_screen.DoAction("SelectUp");
                }
                if (m_input_state.DOWN)
                {
                    ClearInput();
                    yield return m_screen.DoAction("SelectDown");
                }
                
                if (m_input_state.CANCEL_BTN)
                {
                    ClearInput();
                    should_exit = true;
                }
                if (m_input_state.ACCEPT_BTN)
                {
                    ClearInput();
                    should_exit = true;
                }
                yield return null;
            }
        }

        /// <summary>
        /// The exit value carries no data; cancel and accept end the screen the same way.
        /// </summary>
        public override Common_MachRaceResultsReturn GetExitValue()
        {
            return new Common_MachRaceResultsReturn();
        }
    }
}
