/*
 * Runs a career season schedule screen that can cycle between series and return a chosen past
 * event. On transition it settles which series to show, hides the series prompt when only one
 * series exists, and loads that series through set_series. It then optionally jumps to a given
 * event and sets the accept prompt. The update loop moves the selection left and right, switches
 * series with ALT2, and ends on cancel, or on accept only when the selected event has been raced.
 * set_series must run before was_event_already_raced, because it fills the event list, the current
 * race index and the player view model that the check reads.
 */
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.GameState;
using DORNEMEX.Types;
using DORNEMEX.UI.MachUI;
using DORNEMEX.Utility;

namespace DORNEMEX.UI.Screens.Common_MachSeasonSchedule_v01
{
    /// <summary>
    /// The defaults mean nothing was chosen: EXIT, event index -1, and LeagueType.MAX for no
    /// series.
    /// </summary>
    public class Career_SeasonScheduleReturn : HandlerReturn
    {
        public enum ReturnValue {EXIT = 0, ACCEPT};
        public ReturnValue selection = ReturnValue.EXIT;
        public int event_index = -1;

        public LeagueType series_selected = LeagueType.MAX;
    }

    public class Career_SeasonScheduleHandler : AMachScreenHandler<Career_SeasonScheduleReturn>
    {
        private List<SeasonEvent> m_event_list = null;
        private int m_current_race_index;
        /// <summary>
        /// A value of -1 means no event was requested; mach_transition_on jumps to an event only
        /// when this is zero or more.
        /// </summary>
        private int m_selected_index = -1;
        private ISeasonProgressPlayerViewModel m_sp_player_viewer = null;

        private LeagueType m_selected_series = LeagueType.MAX;
        private bool m_has_multiple_series = false;

        public Career_SeasonScheduleHandler(int event_index, LeagueType series_type) :
            base(typeof (Common_MachSeasonSchedule_v01).ToString())
        {
            m_selected_index = event_index;
            m_selected_series = series_type;
        }
        
        public Career_SeasonScheduleHandler() :
            base(typeof (Common_MachSeasonSchedule_v01).ToString())
        {}

        protected override bool m_uses_screen_history_system
        {
            get { return false; }
        }

        protected override IEnumerator mach_transition_on()
        {
            // LeagueType.MAX is treated as no series given, so the current league's type is used
            // instead.
            if (m_selected_series == LeagueType.MAX)
            {
                m_selected_series = LeagueManager.Instance.GetCurrentLeagueInfo().leagueType;
            }
            m_selected_series = CareerProgressUtil.ValidateSeries(m_selected_series, true);
            // If asking for the next valid series gives back the same one, there is only one
            // series. In that case the series prompt is hidden and ALT2 is ignored in the update
            // loop.
            m_has_multiple_series = CareerProgressUtil.GetNextValidSeries(m_selected_series, true) == m_selected_series ? false : true;
            if (!m_has_multiple_series)
            {
                m_screen.DoImmediateAction("HideSeriesButton");
            }
            yield return set_series(m_selected_series);
            if (m_selected_index > -1)
            {
                yield return m_screen.DoAction("SetSelectedEvent", m_selected_index);
            }
            // The accept prompt shows only when the selected event has been raced and has a finish
            // position.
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
                    yield return m_screen.DoAction("SelectLeft");
                    m_screen.DoImmediateAction("ShowAcceptButton", was_event_already_raced(m_screen.GetValue<EventId>("GetSelectedPayload")));
                }
                if (m_input_state.RIGHT)
                {
                    yield return m_screen.DoAction("SelectRight");
                    m_screen.DoImmediateAction("ShowAcceptButton", was_event_already_raced(m_screen.GetValue<EventId>("GetSelectedPayload")));
                }
                if (m_input_state.CANCEL_BTN)
                {
                    Career_SeasonScheduleReturn returnResult = new Career_SeasonScheduleReturn();
                    
                    returnResult.selection = Career_SeasonScheduleReturn.ReturnValue.EXIT;

                    SetReturnValue(returnResult);
                    should_exit = true;
                }
                // Accept is ignored on events not yet raced, so the loop keeps running.
                if (m_input_state.ACCEPT_BTN && was_event_already_raced(m_screen.GetValue<EventId>("GetSelectedPayload")))
                {
                    Career_SeasonScheduleReturn returnResult = new Career_SeasonScheduleReturn();

                    returnResult.selection = Career_SeasonScheduleReturn.ReturnValue.ACCEPT;
                    returnResult.event_index = find_event_index(m_screen.GetValue<EventId>("GetSelectedPayload"));
                    returnResult.series_selected = m_selected_series;

                    SetReturnValue(returnResult);
                    should_exit = true;
                }
                if (m_input_state.ALT2_BTN && m_has_multiple_series)
                {
                    m_selected_series = CareerProgressUtil.GetNextValidSeries(m_selected_series, true);
                    yield return set_series(m_selected_series);
                    m_screen.DoImmediateAction("ShowAcceptButton", was_event_already_raced(m_screen.GetValue<EventId>("GetSelectedPayload")));
                }
                yield return null;
            }
        }

        public override Career_SeasonScheduleReturn GetExitValue()
        {
            return new Career_SeasonScheduleReturn();
        }

        /// <summary>
        /// Both tests must pass. With m_current_race_index 5, event 2 counts only if the player
        /// view model gives it a finish position of 0 or more, and event 5 never counts.
        /// </summary>
        private bool was_event_already_raced(EventId event_id)
        {
            int event_index = find_event_index(event_id);
            return m_current_race_index > event_index && m_sp_player_viewer.GetFinishPos(event_index) >= 0
                    ? true
                    : false;
        }

        /// <summary>
        /// Linear search over the current series' events by id; returns -1 when no event matches.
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

        private IEnumerator set_series(LeagueType selected_series)
        {
            ISeasonProgress selected_season_progress = GSProxy.gameState.GetCareerProgress().GetSeasonProgressByLeague(selected_series);
            ISeasonInfo selected_season = selected_season_progress.GetSeasonInfo();
            m_event_list = selected_season_progress.GetSeasonInfo().seasonEventList;
            m_current_race_index = SeasonProgressUtil.GetValidCurrentEventIndex(selected_season_progress);
            // For a finished season the index is pushed one past the current event, so that event
            // also counts as raced.
            if(selected_season_progress.IsSeasonFinished())
            {
                m_current_race_index++;
            }
            m_sp_player_viewer = GSProxy.gameState.GetCareerProgress().GetSeasonProgressPlayerViewModelByLeague(selected_series);
            // The screen's data is replaced and waited on before the title changes. The title is
            // the league's short name upper-cased, with " SEASON" appended.
            yield return m_screen.DoAction("SetSelectedSeason", new SeasonScheduleParams(selected_season, selected_season_progress, m_sp_player_viewer));
            m_screen.DoImmediateAction("SetTitle", LeagueManager.Instance.GetLeagueInfo(selected_series).shortName.ToUpper() + " SEASON");
        }
    }
}
