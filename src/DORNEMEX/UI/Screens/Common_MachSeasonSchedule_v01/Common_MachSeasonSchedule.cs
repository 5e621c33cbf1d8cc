/*
 * Shows a season as a horizontal list of event cards, each with a race label, finish text, track
 * name, short date, logo and chase flag, and carrying the event's id as payload. Handlers drive it
 * through named messages registered in mach_init and read the selected event id back through the
 * GetSelectedPayload request. The first SetSelectedSeason builds the data list and initializes the
 * list controller. Later calls rewrite the existing cards in place, add cards for a longer season
 * and make surplus cards unselectable, then select the season's current event.
 * m_current_race_index is shared by set_selected_season and set_race_finished_text and must be set
 * before any card text is built.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DORNEMEX.GameState;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.Utility;
using DORNEMEX.UI.Elements;

namespace DORNEMEX.UI.Screens.Common_MachSeasonSchedule_v01
{
    /// <summary>
    /// season_progress and the player view model may be null when a season is shown before its
    /// progress exists; the screen then treats no event as raced.
    /// </summary>
    public class SeasonScheduleParams
    {
        public SeasonScheduleParams(ISeasonInfo seasonInfo, ISeasonProgress seasonProgress, ISeasonProgressPlayerViewModel seasonProgressPlayerViewer)
        {
            season_info = seasonInfo;
            season_progress = seasonProgress;
            season_progress_player_viewer = seasonProgressPlayerViewer;
        }

        public ISeasonInfo season_info;
        public ISeasonProgress season_progress = null;
        public ISeasonProgressPlayerViewModel season_progress_player_viewer = null;
    }

    public class Common_MachSeasonSchedule_v01 : AMachScreen
    {
        [SerializeField]
        private MachSeasonScheduleHorizontalListController m_schedule_list;

        [SerializeField]
        private MachSeasonScheduleListDisplayElement m_button_prefab;

        [SerializeField]
        private Transform m_button_attach_point;

        [SerializeField]
        private MUI_ButtonPrompt m_accept_button;

        [SerializeField]
        private MUI_ButtonPrompt m_series_button;

        /// <summary>
        /// Events at or past this index get no finish text.
        /// </summary>
        private int m_current_race_index;

        /// <summary>
        /// This list survives season switches. Entry i is the card for event i, and its id is what
        /// the list controller uses to find that card.
        /// </summary>
        List<MachBasicListDataElement> m_data_list = new List<MachBasicListDataElement>();

        private IEnumerator select_left()
        {
            yield return m_schedule_list.SelectLeft();
        }

        private IEnumerator select_right()
        {
            yield return m_schedule_list.SelectRight();
        }

        private void show_accept_button(bool show)
        {
            m_accept_button.SetHidden(!show);
        }

        private void hide_series_button()
        {
            m_series_button.SetHidden(true);
        }

        private EventId get_selected_payload()
        {
            return m_schedule_list.GetSelectedPayload<EventId>();
        }

        // Converts a data struct used by the game code into a data struct used by the UI.
        private MachBasicListDataElement make_season_card_data(string race, string purse, string track_name, string date, Sprite track_logo, bool is_chase, EventId payload)
        {
            var result_data = new MachBasicListDataElement(race, purse, track_name, date, track_logo, is_chase);
            result_data.SetPayload(payload);
            return result_data;
        }

        /// <summary>
        /// Cards are parented under the attach point without keeping their world position, then
        /// placed at the world origin with unit scale.
        /// </summary>
        private MachSeasonScheduleListDisplayElement make_season_card_display()
        {
            MachSeasonScheduleListDisplayElement display_element =
                Instantiate(m_button_prefab, m_button_attach_point, false);

            display_element.transform.position = Vector3.zero;
            display_element.transform.localScale = Vector3.one;
            return display_element;
        }

        /// <summary>
        /// Called only while m_data_list is empty, because it appends to the list and initializes
        /// the controller from scratch.
        /// </summary>
        private void init_season_schedule(SeasonScheduleParams ss_params)
        {
            ISeasonInfo seasonInfo = ss_params.season_info;
            List<MachSeasonScheduleListDisplayElement> screen_elements =
                new List<MachSeasonScheduleListDisplayElement>();

            // Create data for everything we're going to display in the schedule
            for (int i = 0; i < seasonInfo.seasonEventList.Count; ++i)
            {
                SeasonEvent seasonEvent = seasonInfo.seasonEventList[i];
                IEventInfo eventInfo = seasonEvent.eventInfo;
                ISeasonBracket seasonBracket = seasonInfo.seasonBracketList[seasonInfo.seasonEventList[i].seasonBracketIdx];
                // The month is lowered by one before the name lookup, so a month value of 3 is
                // passed as 2; the day follows after a space.
                var dateString = StringUtil.MakeMonthNameShort(seasonEvent.date.month - 1) + " " + seasonEvent.date.day.ToString();
                var raceNumber = SeasonProgressUtil.GetRaceLabel(ss_params.season_progress, seasonInfo, i);

                m_data_list.Add(make_season_card_data(raceNumber, set_race_finished_text(i, ss_params.season_progress_player_viewer), eventInfo.track.trackName,
                                                        dateString, eventInfo.eventLogo, seasonBracket.isChase, eventInfo.id));
            }

            for (int i = 0; i < m_schedule_list.GetVisibleListSize(); ++i)
                screen_elements.Add(make_season_card_display());

            // Without season progress, the list starts on the first event.
            int starting_index = 0;
            if (ss_params.season_progress != null)
            {
            starting_index = SeasonProgressUtil.GetValidCurrentEventIndex(ss_params.season_progress);
            }
            string selection_id = get_selected_event_element_id(starting_index);
            m_schedule_list.Initialize(m_data_list, selection_id, m_anim_system);
        }

        private IEnumerator set_selected_season(SeasonScheduleParams season_params)
        {
            // This is computed first because building each card's finish text reads it.
            if (season_params.season_progress != null)
            {
                m_current_race_index = SeasonProgressUtil.GetValidCurrentEventIndex(season_params.season_progress);
                if (season_params.season_progress.IsSeasonFinished())
                {
                    m_current_race_index++;
                }
            }
            else
            {
                m_current_race_index = 0;
            }

            // An empty list means nothing has been built yet.
            if (m_data_list.Count <= 0)
            {
                init_season_schedule(season_params);
            }
            else
            {
                ISeasonInfo seasonInfo = season_params.season_info;

                // Create data for everything we're going to display in the schedule
                int i = 0;
                for (; i < seasonInfo.seasonEventList.Count; ++i)
                {
                    SeasonEvent seasonEvent = seasonInfo.seasonEventList[i];
                    IEventInfo eventInfo = seasonEvent.eventInfo;
                    ISeasonBracket seasonBracket = seasonInfo.seasonBracketList[seasonInfo.seasonEventList[i].seasonBracketIdx];
                    var dateString = StringUtil.MakeMonthNameShort(seasonEvent.date.month - 1) + " " + seasonEvent.date.day.ToString();
                    var raceNumber = SeasonProgressUtil.GetRaceLabel(season_params.season_progress, seasonInfo, i);

                    MachBasicListDataElement newData = make_season_card_data(raceNumber, set_race_finished_text(i, season_params.season_progress_player_viewer), eventInfo.track.trackName,
                                                            dateString, eventInfo.eventLogo, seasonBracket.isChase, eventInfo.id);

                    // The existing card keeps the id read from the old entry. The controller
                    // updates that card with the new data, and the card is made selectable again
                    // in case a shorter season had disabled it.
                    if (i < m_data_list.Count) // we already have created the list elements
                    {
                        string id = get_selected_event_element_id(i);
                        m_schedule_list.SetIsSelectableById(id, true);
                        m_schedule_list.UpdateDataElement(id, newData);
                        m_data_list[i] = newData;
                    }
                    else
                    {
                        // Extra events in a longer season get new entries, and the controller
                        // recomputes its selectable edges.
                        m_data_list.Add(newData);
                        m_schedule_list.UpdateControllerSelectableEdges();
                    }
                }

                // For example, switching from a 12-event season to a 10-event one leaves cards 10
                // and 11 in the list but not selectable.
                while (i < m_data_list.Count) //the new season is shorter
                {
                    m_schedule_list.SetIsSelectableById(get_selected_event_element_id(i), false);
                    ++i;
                }

                int starting_index = 0;
                if (season_params.season_progress != null)
                {
                starting_index = SeasonProgressUtil.GetValidCurrentEventIndex(season_params.season_progress);
                }
                // Waits until the controller has moved its selection to the current event.
                yield return m_schedule_list.SetSelectedById(get_selected_event_element_id(starting_index));
            }
        }

        private IEnumerator set_selected_event(int selected_event)
        {
            yield return m_schedule_list.SetSelectedById(get_selected_event_element_id(selected_event));
        }

        private void set_title(string title_text)
        {
            m_schedule_list.SetTitle(title_text);
        }
        
        /// <summary>
        /// The handler can wait on the coroutines returned by actions. Immediate actions run at
        /// once, and the request returns a value.
        /// </summary>
        protected override void mach_init()
        {
            // Register for the messages you're interested in receiving.
            m_msg_handler_registry.RegisterAction("SelectLeft", select_left);
            m_msg_handler_registry.RegisterAction("SelectRight", select_right);
            m_msg_handler_registry.RegisterImmediateAction<bool>("ShowAcceptButton", show_accept_button);
            m_msg_handler_registry.RegisterImmediateAction("HideSeriesButton", hide_series_button);
            m_msg_handler_registry.RegisterAction<SeasonScheduleParams>("SetSelectedSeason", set_selected_season);
            m_msg_handler_registry.RegisterAction<int>("SetSelectedEvent", set_selected_event);
            m_msg_handler_registry.RegisterImmediateAction<string>("SetTitle", set_title);
            m_msg_handler_registry.RegisterRequest<EventId>("GetSelectedPayload", get_selected_payload);
        }

        protected override IEnumerator mach_transition_on()
        {
            yield return m_schedule_list.TransitionOn();
        }
        
        protected override IEnumerator mach_transition_off()
        {
            yield return m_schedule_list.TransitionOff();
        }

        /// <summary>
        /// With m_current_race_index 4, race 4 and later return an empty string without consulting
        /// the view model, so a null view model is never called when the index is 0. For an earlier
        /// race, a zero-based finish position of 0 becomes 1 and reads "Finished " plus its
        /// ordinal. A negative position gives "N/A".
        /// </summary>
        private string set_race_finished_text(int race_num, ISeasonProgressPlayerViewModel sppvm)
        {
            if(race_num >= m_current_race_index)
            {
                return string.Empty;
            }

            int finish_pos = sppvm.GetFinishPos(race_num) + 1;
            if(finish_pos <= 0)
            {
                return "N/A";
            }
            return "Finished " + StringUtil.MakeOrdinalString(finish_pos);
        }

        /// <summary>
        /// The index must be within m_data_list; the id comes from the element through its menu
        /// button interface.
        /// </summary>
        private string get_selected_event_element_id(int index)
        {
            IMachMenuButtonDisplayable selected = m_data_list[index];
            return selected.GetId();
        }
    }
}
