/*
 * Shows two players' rolling season results side by side. mach_init pulls each quick-race player's
 * event list, turns the events into card elements and sums points before and after the latest
 * event. It then gives each display its cards and whether that player led before. The entry
 * transition clears the old leader mark, runs both displays' update animations together and marks
 * the new leader before revealing the accept prompt. A tie in either total marks no leader.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.MachUI;
using DORNEMEX.Types;

namespace DORNEMEX.UI.Screens.SplitScreen_RollingSeasonUpdate
{
    public class SplitScreen_RollingSeasonUpdate : AMachScreen
    {
        [SerializeField] RollingSeasonPointsDisplay[] m_season_displays = null;
        [SerializeField] private MUI_ButtonPrompt m_accept_button = null;

        /// <summary>
        /// P1 and P2 index m_season_displays, m_totals and ParticipantId.QUICKRACE_PLAYER_ID, so
        /// each needs at least two entries.
        /// </summary>
        const int PLAYER_MAX = 2;
        const int P1 = 0;
        const int P2 = 1;

        const bool ALLOWS_SKIPPING = true;

        const float PRE_ANIMATION_DELAY = 1.0f;
        const float PRE_LEADER_AWARD_DELAY = 0.25f;

        /// <summary>
        /// Totals start at zero and are only added to, in init_rolling_seasons.
        /// </summary>
        private PointTotals[] m_totals = new PointTotals[2];
        private struct PointTotals
        {
            public int Old;
            public int New;
        }


        RollingSeasonDataElement make_rolling_card_element(RollingSeasonEvent event_data)
        {
            // A null event still yields an empty element, so each display gets one card per list
            // entry.
            if (event_data == null)
            {
                return new RollingSeasonDataElement();
            }

            // The event's track is looked up to get its logo; the points go into the card and also
            // become its payload.
            var track_logo = DORNEMEX.GameState.GSProxy.gameState.GetGameDataProvider().trackList.GetById(event_data.TrackId).logoTexture;
            var element = new RollingSeasonDataElement(track_logo, event_data.Points, event_data.Place);
            element.SetPayload(event_data.Points);

            return element;
        }


        void init_rolling_seasons()
        {
            var rolling_seasons = DORNEMEX.GameState.GSProxy.gameState.GetRollingSeasonTracker();
            var player_lists = new List<RollingSeasonDataElement>[PLAYER_MAX];
            for (int i = 0; i < player_lists.Length; ++i)
            {
                player_lists[i] = new List<RollingSeasonDataElement>();
            }
            for (int player_index = 0; player_index < PLAYER_MAX; ++player_index)
            {
                var participant_id = ParticipantId.QUICKRACE_PLAYER_ID[player_index];
                var event_list = rolling_seasons.GetList(participant_id);
                for (int event_index = 0; event_index < event_list.Count; ++event_index)
                {
                    var rolling_event = event_list[event_index];
                    player_lists[player_index].Add(make_rolling_card_element(rolling_event));
                    if(rolling_event != null)
                    {
                        // The first event counts only toward Old, middle events toward both,
                        // and the last only toward New. For points 5, 3, 4, 6 that gives Old
                        // 5+3+4=12 and New 3+4+6=13. A single event counts only toward Old.
                        if(event_index == 0)
                        {
                            m_totals[player_index].Old += rolling_event.Points;
                        }
                        else if(event_index < (event_list.Count - 1))
                        {
                            m_totals[player_index].Old += rolling_event.Points;
                            m_totals[player_index].New += rolling_event.Points;
                        }
                        else
                        {
                            m_totals[player_index].New += rolling_event.Points;
                        }
                    }
                }
            }
            // The second argument is true only for a strict leader on old totals, so on a tie
            // neither display is marked.
            m_season_displays[P1].Initialize(player_lists[P1], m_totals[P1].Old > m_totals[P2].Old);
            m_season_displays[P2].Initialize(player_lists[P2], m_totals[P1].Old < m_totals[P2].Old);
        }

        protected override void mach_init()
        {
            m_accept_button.SetHidden(true);
            for (int i = 0; i < m_season_displays.Length; ++i)
            {
                // Displays are numbered from 1.
                m_season_displays[i].Set_Player_Number(i + 1);
            }
            init_rolling_seasons();
        }

        IEnumerator animate_leader(int p, bool show)
        {
            yield return m_anim_system.PlayTransition(m_season_displays[p].Animate_Show_Leader(show), ALLOWS_SKIPPING);
        }

        protected override IEnumerator mach_transition_on()
        {
            yield return new WaitForSeconds(PRE_ANIMATION_DELAY);
            int p1_t = m_totals[P1].Old, p2_t = m_totals[P2].Old;
            if (p1_t != p2_t)
            {
                // The previous leader is animated with show false before the update runs.
                yield return animate_leader((p1_t > p2_t) ? P1 : P2, false);
            }
            // run both simultaniously
            StartCoroutine(m_season_displays[P1].Animate_Update());
            // P1 runs as its own coroutine while this one waits on P2, so the wait ends when P2's
            // animation ends.
            yield return m_season_displays[P2].Animate_Update();

            yield return new WaitForSeconds(PRE_LEADER_AWARD_DELAY);
            p1_t = m_totals[P1].New;
            p2_t = m_totals[P2].New;
            if (p1_t != p2_t)
            {
                // The new leader is marked with show true, and the accept prompt appears only
                // after every animation.
                yield return animate_leader((p1_t > p2_t) ? P1 : P2, true);
            }
            m_accept_button.SetHidden(false);
        }
    }
}
