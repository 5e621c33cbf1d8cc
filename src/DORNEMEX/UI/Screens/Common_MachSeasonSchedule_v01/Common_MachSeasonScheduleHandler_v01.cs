/*
 * Runs the season schedule screen for a single season, with no series switching. Built with an
 * event index, it shows the current season from game state and can jump to that event. Built with
 * a season id, it shows that season's info before any progress exists, passing null progress and a
 * null view model. The update loop moves the selection and refreshes the accept prompt, exits with
 * EXIT on cancel, and on accept exits with ACCEPT and the event index only if the selected event
 * has been raced. With a season id nothing counts as raced, so accept never ends the loop in that
 * case.
 */
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.GameState;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.MachUI;
using DORNEMEX.Utility;

namespace DORNEMEX.UI.Screens.Common_MachSeasonSchedule_v01
{
    public class Common_MachSeasonScheduleReturn : HandlerReturn
    {
        public enum ReturnValue {EXIT = 0, ACCEPT};
        public ReturnValue selection = ReturnValue.EXIT;
        public int event_index = -1;
    }

    public class Common_MachSeasonScheduleHandler_v01 : AMachScreenHandler<Common_MachSeasonScheduleReturn>
    {
        private List<SeasonEvent> m_event_list = null;
        private int m_current_race_index;
        /// <summary>
        /// A non-null value selects the season id path, where the event list and the current race
        /// index are never set.
        /// </summary>
        private SeasonId m_selected_season_id = null;
        private int m_selected_index = -1;

        public Common_MachSeasonScheduleHandler_v01(int event_index) :
            base(typeof (Common_MachSeasonSchedule_v01).ToString())
        {
            m_selected_index = event_index;
        }
        
        public Common_MachSeasonScheduleHandler_v01(SeasonId selected_season) :
            base(typeof (Common_MachSeasonSchedule_v01).ToString())
        {
            m_selected_season_id = selected_season;
        }

        protected override bool m_uses_screen_history_system
        {
            get { return false; }
        }

        protected override IEnumerator mach_transition_on()
        {
            ISeasonInfo selected_season = null;
            ISeasonProgress selected_season_progress = null;
            ISeasonProgressPlayerViewModel selected_season_player_viewer = null;
            // The current season's event list and race index are cached here for
            // was_event_already_raced and find_event_index.
            if (m_selected_season_id == null)
            {
                selected_season_progress = GSProxy.gameState.GetSeasonProgress();
                selected_season_player_viewer = GSProxy.gameState.GetSeasonProgressPlayerViewModel();
                selected_season = selected_season_progress.GetSeasonInfo();
                m_event_list = selected_season.seasonEventList;
                m_current_race_index = SeasonProgressUtil.GetValidCurrentEventIndex();
                // For a finished season the index moves one past the current event, so that event
                // also counts as raced.
                if (GSProxy.gameState.GetSeasonProgress().IsSeasonFinished())
                {
                    m_current_race_index++;
                }
            }
            else
            {
                selected_season = SeasonProgressUtil.GetSeasonInfoBeforeSeasonProgressCreation(m_selected_season_id);
            }
            // The season data must be loaded into the screen before an event can be selected or
            // the selected payload read.
            yield return m_screen.DoAction("SetSelectedSeason", new SeasonScheduleParams(selected_season, selected_season_progress, selected_season_player_viewer));
            m_screen.DoImmediateAction("SetTitle", selected_season.seasonName.ToUpper() + " SEASON");
            // This screen never switches series, so its series prompt is hidden.
            m_screen.DoImmediateAction("HideSeriesButton");
            if (m_selected_index > -1)
            {
                yield return m_screen.DoAction("SetSelectedEvent", m_selected_index);
            }
            m_screen.DoImmediateAction("ShowAcceptButton", was_event_already_raced(m_screen.GetValue<EventId>("GetSelectedPayload")));
            yield return base.mach_transition_on();
        }

        protected override IEnumerator mach_update()
        {
            bool should_exit = false;
            while (!should_exit)
            {
                if (m_input_state.LEFT)
                {
                    ClearInput();
                    yield return m_screen.DoAction("SelectLeft");
                    m_screen.DoImmediateAction("ShowAcceptButton", was_event_already_raced(m_screen.GetValue<EventId>("GetSelectedPayload")));
                }
                if (m_input_state.RIGHT)
                {
                    ClearInput();
                    yield return m_screen.DoAction("SelectRight");
                    m_screen.DoImmediateAction("ShowAcceptButton", was_event_already_raced(m_screen.GetValue<EventId>("GetSelectedPayload")));
                }
                if (m_input_state.CANCEL_BTN)
                {
                    ClearInput();
                    Common_MachSeasonScheduleReturn returnResult = new Common_MachSeasonScheduleReturn();
                    
                    returnResult.selection = Common_MachSeasonScheduleReturn.ReturnValue.EXIT;

                    SetReturnValue(returnResult);
                    should_exit = true;
                }
                if (m_input_state.ACCEPT_BTN)
                {
                    ClearInput();
                    // The press is cleared either way, but the screen exits only for a raced
                    // event.
                    if (was_event_already_raced(m_screen.GetValue<EventId>("GetSelectedPayload")))
                    {
                        Common_MachSeasonScheduleReturn returnResult = new Common_MachSeasonScheduleReturn();

                        returnResult.selection = Common_MachSeasonScheduleReturn.ReturnValue.ACCEPT;
                        returnResult.event_index = find_event_index(m_screen.GetValue<EventId>("GetSelectedPayload"));

                        SetReturnValue(returnResult);
                        should_exit = true;
                    }
                }
                yield return null;
            }
        }

        public override Common_MachSeasonScheduleReturn GetExitValue()
        {
            return new Common_MachSeasonScheduleReturn();
        }

        /// <summary>
        /// Unlike the career handler, no finish position is checked: with m_current_race_index 3,
        /// events 0 to 2 count as raced. An unknown id gives -1, which also passes whenever the
        /// index is above -1.
        /// </summary>
        private bool was_event_already_raced(EventId event_id)
        {
            // Returning here also keeps find_event_index from reading m_event_list, which this
            // path never assigns.
            if (m_selected_season_id != null)
            {
                return false;
            }
            return m_current_race_index > find_event_index(event_id) ? true : false;
        }

        /// <summary>
        /// Returns the first event whose id matches, or -1.
        /// </summary>
        private int find_event_index(EventId event_id)
        {
            for (int i = 0; i < m_event_list.Count; ++i)
            {
                if (event_id == m_event_list[i].eventInfo.id)
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
