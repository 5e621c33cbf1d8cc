/*
 * Drives the multiplayer home screen as a three-mode state machine: the normal menu, picking a
 * user from the leaderboard list, and browsing leaderboards. Each frame it reads button input and
 * either exits with a selection or steps a LeaderboardSearchParams cursor. Every display change
 * goes to the screen through named DoImmediateAction calls. Server data arrives through
 * update_counts (player, lobby and race totals) and update_leaderboard (top entries of the
 * selected board); both run once on transition-on and then on timers in mach_update. Any search
 * change locks the leaderboard for a short settle time, so rapid switching costs a single query,
 * and all refreshing pauses after a long stretch without input. Network errors pass through
 * handle_mp_errors, which can end the screen by flagging a drop-out, and the three structs at the
 * end are the payloads those screen actions receive.
 */
using DORNEMEX.UI.MachUI;
using UnityEngine;
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.Screens.Popups.Multiplayer_LeaderboardSelection;
using DORNEMEX.Types;
using DORNEMEX.Utility.Coroutines;
using WebAPI.Responses;

namespace DORNEMEX.UI.Screens.Multiplayer_Home
{
    public class Multiplayer_HomeHandler : AMachScreenHandler<Multiplayer_HomeReturn>
    {
        /// <summary>
        /// Modes that decide what each button does in mach_update and which buttons adjust_display
        /// shows; every mode change is followed by adjust_display.
        /// </summary>
        enum ScreenState
        {
            NORMAL,
            USER_SELECTION,
            LEADERBOARD
        }
        private ScreenState m_state;
        /// <summary>
        /// Shared between the exit paths and the error callback: catch_bounce_error sets drop_out
        /// on it, and handle_mp_errors then hands it to SetReturnValue.
        /// </summary>
        private Multiplayer_HomeReturn m_return_value = new Multiplayer_HomeReturn();
        private MUI_ScreenFader m_fader;
        /// <summary>
        /// Loop condition of mach_update; once set, the loop ends after the current pass, whether
        /// an exit button or a bouncing network error set it.
        /// </summary>
        private bool m_should_exit;
        /// <summary>
        /// True when the player's stability help is off; it picks the simulation mode in
        /// update_leaderboard and is shown in the title.
        /// </summary>
        private bool m_uses_sim_physics;
        /// <summary>
        /// Global boards query without a persona; local boards pass m_favorite_pid when the
        /// leaderboard name is built.
        /// </summary>
        private bool m_use_global_boards;
        private PersonaId m_favorite_pid;
        /// <summary>
        /// Cleared whenever the waiting display is turned on and set again when it is turned off,
        /// so update_leaderboard can hide the waiting display at the start of the first refresh
        /// after a lock.
        /// </summary>
        private bool m_searched_leaderboard_entries_at_least_once;
        /// <summary>
        /// While true, the timed leaderboard refresh in mach_update is held back until
        /// m_leaderboard_lock_counter reaches LEADERBOARD_ACCEPTANCE_DELAY.
        /// </summary>
        private bool m_leaderboards_locked;
        /// <summary>
        /// Drives whether the NORMAL-mode user button is shown and whether ALT2 may enter
        /// USER_SELECTION; cleared while waiting and set from the entry count of the last query.
        /// </summary>
        private bool m_users_found;

        private LeaderboardSearchParams m_leaderboard_search;

        /// <summary>
        /// Seconds since the last lock_leaderboards call, advanced only inside the active
        /// (non-idle) part of mach_update.
        /// </summary>
        private float m_leaderboard_lock_counter;

        /// <summary>
        /// Query window passed to LeaderboardQuery: start at entry 0 and fetch at most 10 entries.
        /// </summary>
        const int START_SEARCH = 0;
        const int MAX_USERS_DISPLAY = 10;
        /// <summary>
        /// Timer lengths are in seconds because the counters advance by Time.deltaTime: stats every
        /// 10 s, leaderboard every 150 s, a 2 s settle after a search change, and refreshes stop
        /// after 600 s without input.
        /// </summary>
        const float UPDATE_STATS_DELAY = 10.0f;
        const float UPDATE_LEADERBOARD_DELAY = 150f;
        const float LEADERBOARD_ACCEPTANCE_DELAY = 2.0f;
        const float UPDATE_LOCK_COUNTDOWN = 600.0f;

        public Multiplayer_HomeHandler() : base(typeof(Multiplayer_Home).ToString()) { }

        /// <summary>
        /// Captures the fader and player settings, then starts the search at the daily races board
        /// for the CUP league with no track, showing global boards first.
        /// </summary>
        protected override void mach_init()
        {
            base.mach_init ();

            m_fader = BaseMonoSingleton<UI.Attach.UI_Attach, UI.Attach.UI_Attach>.Instance.GetScreenFaderAttachPoint().GetComponent<MUI_ScreenFader>();
            
            m_uses_sim_physics = !GameState.GSProxy.playerState.GetSettingsData().stabilityHelp;

            m_favorite_pid = GameState.GSProxy.playerState.GetFavoritePersonaId();
            m_leaderboard_search = new LeaderboardSearchParams();
            // The null track makes convert_track_id_to_string return null for the title of this
            // first board.
            m_leaderboard_search.SetSearch( LeaderboardSearchParams.LeaderboardType.RACES,
                                            LeaderboardHelper.Kind.Daily,
                                            LeagueType.CUP,
                                            null );

            m_use_global_boards = true;
            set_global_title_display( m_use_global_boards, m_favorite_pid );
        } // End of mach_init()

        /// <summary>
        /// Prepares the display before the screen animates in, then loads data in a fixed order:
        /// counts first, then the leaderboard.
        /// </summary>
        protected override IEnumerator mach_transition_on()
        {
            m_screen.DoImmediateAction("SetTotalPages", m_leaderboard_search.GetOptionsCount());

            // Turning the waiting display on also clears m_users_found, so adjust_display below
            // hides the NORMAL-mode user button until the first query answers.
            activate_waiting_display(true);
            adjust_display();
            adjust_search_title();

            m_fader.PopFader("Multiplayer");

            yield return base.mach_transition_on();

            yield return update_counts();

            yield return update_leaderboard();
        }

        /// <summary>
        /// Per-frame loop that runs until m_should_exit is set; the input branches form one else-if
        /// chain, so at most one button is handled per pass, in the order written, and any handled
        /// input resets the idle countdown.
        /// </summary>
        protected override IEnumerator mach_update()
        {
            
            bool did_yield = false;

            // Local timers, restarted whenever the screen is entered; the idle countdown starts
            // full so refreshes run right away.
            float stats_update_counter = 0;
            float leaderboard_update_counter = 0;
            float overall_update_lock_countdown_counter = UPDATE_LOCK_COUNTDOWN;
            while( m_should_exit == false )
            {
                // Passed by reference to update_yield on the paths that run a sub-coroutine; while
                // it stays false the pass ends with a plain one-frame yield.
                did_yield = false;
                
                // Outside NORMAL, ACCEPT never exits: it views the selected user, or it switches
                // the board type.
                if( m_input_state.ACCEPT_BTN )
                {
                    switch( m_state )
                    {
                    case ScreenState.NORMAL:
                        m_return_value.selection = Multiplayer_HomeReturn.ReturnValue.LOBBY_SELECTION;
                        SetReturnValue( m_return_value );
                        m_should_exit = true;
                        break;
                    case ScreenState.USER_SELECTION:
                        string selected_user = m_screen.GetValue<string>("GetSelectedUser");
                        // An empty selection means there is nothing to view, so the screen falls
                        // back to NORMAL instead.
                        if( string.IsNullOrEmpty( selected_user ) == false )
                        {
                            yield return update_yield( view_user_info( selected_user ), ref did_yield );                            
                        }
                        else
                        {
                            m_state = ScreenState.NORMAL;
                            adjust_display();
                        }
                        break;
                    case ScreenState.LEADERBOARD:
                        // The lock shows the waiting display at once and delays the server query
                        // for 2 s, while the title below updates immediately.
                        lock_leaderboards();
                        LeaderboardSearchParams.LeaderboardType current_board_type = m_leaderboard_search.GetLeaderBoardType();
                        LeaderboardHelper.Kind current_time = m_leaderboard_search.GetTimeFrame();
                        // Steps forward to the first option of another board type with the same
                        // timeframe; for example, Daily RACES moves to the next board type whose
                        // timeframe is also Daily.
                        do
                        {
                            m_leaderboard_search.IncrementSearch();
                        }while( m_leaderboard_search.GetLeaderBoardType() == current_board_type || m_leaderboard_search.GetTimeFrame() != current_time );
                        
                        adjust_search_title();
                        break;
                    }

                    overall_update_lock_countdown_counter = UPDATE_LOCK_COUNTDOWN;
                }
                else if( m_input_state.CANCEL_BTN )
                {
                    switch( m_state )
                    {
                    case ScreenState.NORMAL:
                        SetReturnValue( m_return_value );
                        m_should_exit = true;
                        break;
                    case ScreenState.USER_SELECTION:
                    case ScreenState.LEADERBOARD:
                        m_state = ScreenState.NORMAL;
                        adjust_display();
                        break;
                    }

                    overall_update_lock_countdown_counter = UPDATE_LOCK_COUNTDOWN;
                }
                else if( m_input_state.ALT1_BTN )
                {
                    if( m_state == ScreenState.NORMAL )
                    {
                        m_return_value.selection = Multiplayer_HomeReturn.ReturnValue.DRIVER_SELECTION;
                        SetReturnValue( m_return_value );
                        m_should_exit = true;
                    }
                    else if( m_state == ScreenState.LEADERBOARD && m_leaderboard_search.GetLeaderBoardType() == LeaderboardSearchParams.LeaderboardType.FASTESTLAP )
                    {
                        // Held in locals because IncrementSearch changes the cursor that these
                        // getters read.
                        lock_leaderboards();
                        TrackId track = m_leaderboard_search.GetTrackId();
                        LeagueType league = m_leaderboard_search.GetSeries();
                        LeaderboardHelper.Kind time = m_leaderboard_search.GetTimeFrame();
                        do
                        {
                            // Series switch for fastest-lap boards. The loop stops at the first
                            // later option of another series with the same track and timeframe.
                            m_leaderboard_search.IncrementSearch();
                        }while( m_leaderboard_search.GetSeries() == league || m_leaderboard_search.GetTrackId() != track || m_leaderboard_search.GetTimeFrame() != time );
                        
                        adjust_search_title();
                    }

                    overall_update_lock_countdown_counter = UPDATE_LOCK_COUNTDOWN;
                }
                else if( m_input_state.ALT2_BTN )
                {
                    // ALT2 in NORMAL enters user selection only when the last query found entries,
                    // matching the user button shown by adjust_display.
                    if( m_state == ScreenState.NORMAL )
                    {
                        if( m_users_found )
                        {
                            m_state = ScreenState.USER_SELECTION;
                            adjust_display();
                        }
                    }
                    else if( m_state == ScreenState.LEADERBOARD )
                    {
                        lock_leaderboards();
                        LeaderboardSearchParams.LeaderboardType lb_type = m_leaderboard_search.GetLeaderBoardType();
                        TrackId track = m_leaderboard_search.GetTrackId();
                        LeagueType league = m_leaderboard_search.GetSeries();
                        LeaderboardHelper.Kind time = m_leaderboard_search.GetTimeFrame();
                        // Timeframe switch: steps forward to the first option with a different
                        // timeframe that keeps the board type, track and series; for example, a
                        // Daily board moves to the same board under the next timeframe in the
                        // option order.
                        do
                        {
                            m_leaderboard_search.IncrementSearch();
                        }while( m_leaderboard_search.GetTimeFrame() == time || m_leaderboard_search.GetLeaderBoardType() != lb_type || m_leaderboard_search.GetTrackId() != track || m_leaderboard_search.GetSeries() != league );
                        
                        adjust_search_title();
                    }

                    overall_update_lock_countdown_counter = UPDATE_LOCK_COUNTDOWN;
                }
                else if( m_state == ScreenState.USER_SELECTION && m_input_state.UP )
                {
                    yield return m_screen.DoAction("ScrollUp");

                    overall_update_lock_countdown_counter = UPDATE_LOCK_COUNTDOWN;
                }
                else if( m_state == ScreenState.USER_SELECTION && m_input_state.DOWN )
                {
                    yield return m_screen.DoAction("ScrollDown");

                    overall_update_lock_countdown_counter = UPDATE_LOCK_COUNTDOWN;
                }
                else if( m_input_state.LEFT_BUMPER )
                {
                    // The bumpers step tracks and act only on fastest-lap boards, the one board
                    // type whose options differ by track; LEFT_BUMPER walks back with
                    // DecrementSearch.
                    if( m_state == ScreenState.LEADERBOARD && m_leaderboard_search.GetLeaderBoardType() == LeaderboardSearchParams.LeaderboardType.FASTESTLAP )
                    {
                        lock_leaderboards();
                        TrackId track = m_leaderboard_search.GetTrackId();
                        LeagueType league = m_leaderboard_search.GetSeries();
                        LeaderboardHelper.Kind time = m_leaderboard_search.GetTimeFrame();
                        do
                        {
                            m_leaderboard_search.DecrementSearch();
                        }while( m_leaderboard_search.GetTrackId() == track || m_leaderboard_search.GetSeries() != league || m_leaderboard_search.GetTimeFrame() != time 
                                || m_leaderboard_search.GetLeaderBoardType() != LeaderboardSearchParams.LeaderboardType.FASTESTLAP );
                        adjust_search_title();
                    }

                    overall_update_lock_countdown_counter = UPDATE_LOCK_COUNTDOWN;
                }
                else if( m_input_state.RIGHT_BUMPER )
                {
                    // Mirror of LEFT_BUMPER that walks forward to the next track with the same
                    // series and timeframe.
                    if( m_state == ScreenState.LEADERBOARD && m_leaderboard_search.GetLeaderBoardType() == LeaderboardSearchParams.LeaderboardType.FASTESTLAP )
                    {
                        lock_leaderboards();
                        TrackId track = m_leaderboard_search.GetTrackId();
                        LeagueType league = m_leaderboard_search.GetSeries();
                        LeaderboardHelper.Kind time = m_leaderboard_search.GetTimeFrame();
                        do
                        {
                            m_leaderboard_search.IncrementSearch();
                        }while( m_leaderboard_search.GetTrackId() == track || m_leaderboard_search.GetSeries() != league || m_leaderboard_search.GetTimeFrame() != time 
                                || m_leaderboard_search.GetLeaderBoardType() != LeaderboardSearchParams.LeaderboardType.FASTESTLAP );
                        adjust_search_title();
                    }

                    overall_update_lock_countdown_counter = UPDATE_LOCK_COUNTDOWN;
                }
                else if( m_input_state.START )
                {
                    // START in NORMAL opens leaderboard browsing; in the other modes it only
                    // resets the idle countdown.
                    if( m_state == ScreenState.NORMAL )
                    {
                        m_state = ScreenState.LEADERBOARD;
                        adjust_display();
                    }

                    overall_update_lock_countdown_counter = UPDATE_LOCK_COUNTDOWN;
                }
                else if( m_input_state.LEFT )
                {
                    if( m_state == ScreenState.LEADERBOARD )
                    {
                        m_screen.DoImmediateAction("PlayTitlebarLeft");

                        switch_global_local_leaderboard();
                    }

                    overall_update_lock_countdown_counter = UPDATE_LOCK_COUNTDOWN;
                }
                else if( m_input_state.RIGHT )
                {
                    if( m_state == ScreenState.LEADERBOARD )
                    {
                        m_screen.DoImmediateAction("PlayTitlebarRight");

                        switch_global_local_leaderboard();
                    }

                    overall_update_lock_countdown_counter = UPDATE_LOCK_COUNTDOWN;
                }
                else if( m_input_state.UP || m_input_state.DOWN )
                {
                    overall_update_lock_countdown_counter = UPDATE_LOCK_COUNTDOWN;
                }

                // All timed work runs only while the idle countdown is non-negative; it is
                // decremented only inside this block, so after 600 s without input no further
                // refreshes run until a handled input refills it.
                if( overall_update_lock_countdown_counter >= 0 )
                {
                    // Settle logic: each lock restarts m_leaderboard_lock_counter, and once it
                    // passes 2 s the refresh timer is set to its full delay, so the next check
                    // below queries in the same pass.
                    if( m_leaderboard_lock_counter >= LEADERBOARD_ACCEPTANCE_DELAY )
                    {
                        if( m_leaderboards_locked == true )
                        {
                            leaderboard_update_counter = UPDATE_LEADERBOARD_DELAY;
                            m_leaderboards_locked = false;
                        }
                    }
                    else
                    {
                        // Advances only while below the threshold, so after a lock the counter
                        // stops just past 2 s and is not touched again until the next lock.
                        m_leaderboard_lock_counter += Time.deltaTime;
                    }

                    // While locked the counter keeps growing but no query runs; the unlock step
                    // above then forces an immediate refresh.
                    if( leaderboard_update_counter >= UPDATE_LEADERBOARD_DELAY && m_leaderboards_locked == false )
                    {
                        yield return update_yield(update_leaderboard(), ref did_yield);
                        leaderboard_update_counter = 0f;
                    }
                    else
                    {
                        leaderboard_update_counter += Time.deltaTime;
                    }

                    // The stats and leaderboard timers are independent, so one pass may run both
                    // refreshes one after the other.
                    if( stats_update_counter >= UPDATE_STATS_DELAY )
                    {
                        yield return update_yield(update_counts(), ref did_yield);
                        stats_update_counter = 0f;
                    }
                    else
                    {
                        stats_update_counter += Time.deltaTime;
                    }

                    overall_update_lock_countdown_counter -= Time.deltaTime;
                }

                if( did_yield == false )
                    yield return null;
            }
			
        } // End of mach_update()

        /// <summary>
        /// Returns a fresh default Multiplayer_HomeReturn rather than m_return_value.
        /// </summary>
        public override Multiplayer_HomeReturn GetExitValue ()
        {
            return new Multiplayer_HomeReturn();
        }

        /// <summary>
        /// Applies the button layout and labels for m_state; adjust_search_title and
        /// update_leaderboard later overwrite some of the same visibility flags.
        /// </summary>
        private void adjust_display()
        {
            switch( m_state )
            {
            case ScreenState.NORMAL:
                m_screen.DoImmediateAction("ActivateLeaderboardDisplay", false );
                m_screen.DoImmediateAction("SetBackButtonText", "Back" );

                // In NORMAL the user button appears only when the last query found entries,
                // matching the guard on ALT2.
                m_screen.DoImmediateAction("DisplayUserButton", m_users_found );
                m_screen.DoImmediateAction("SetUserButtonText", "User Selection" );

                m_screen.DoImmediateAction("SetAcceptButtonText", "Go To Race Lobbies" );

                m_screen.DoImmediateAction("DisplayVehicleButton", true );
                m_screen.DoImmediateAction("SetVehicleButtonText", "Change My Vehicle" );

                m_screen.DoImmediateAction("DisplayStartButton", true );
                m_screen.DoImmediateAction("SetStartButtonText", "Change Leaderboard" );

                m_screen.DoImmediateAction("DisplayBumperButtons", false );

                m_screen.DoImmediateAction("EnableLeaderboardUserSelection", false );
                break;
            case ScreenState.USER_SELECTION:
                m_screen.DoImmediateAction("ActivateLeaderboardDisplay", true );
                m_screen.DoImmediateAction("SetBackButtonText", "Cancel" );
                
                m_screen.DoImmediateAction("DisplayUserButton", false );
                m_screen.DoImmediateAction("SetAcceptButtonText", "Select User" );

                m_screen.DoImmediateAction("DisplayVehicleButton", false );

                m_screen.DoImmediateAction("DisplayStartButton", false );

                m_screen.DoImmediateAction("DisplayBumperButtons", false );

                m_screen.DoImmediateAction("EnableLeaderboardUserSelection", true );
                break;
            case ScreenState.LEADERBOARD:
                m_screen.DoImmediateAction("ActivateLeaderboardDisplay", true );
                m_screen.DoImmediateAction("SetBackButtonText", "Exit Leaderboards" );

                // In LEADERBOARD the vehicle button (ALT1, Switch Series) and the bumpers are
                // shown only for fastest-lap boards, the only case in which their input branches
                // act.
                m_screen.DoImmediateAction("DisplayVehicleButton", m_leaderboard_search.GetLeaderBoardType() == LeaderboardSearchParams.LeaderboardType.FASTESTLAP );
                m_screen.DoImmediateAction("SetVehicleButtonText", "Switch Series" );

                m_screen.DoImmediateAction("DisplayStartButton", false );
                m_screen.DoImmediateAction("SetAcceptButtonText", "Switch Leaderboard" );

                // In LEADERBOARD the user button (ALT2) means Switch Timeframe, so it is always
                // shown there.
                m_screen.DoImmediateAction("DisplayUserButton", true );
                m_screen.DoImmediateAction("SetUserButtonText", "Switch Timeframe" );

                m_screen.DoImmediateAction("DisplayBumperButtons", m_leaderboard_search.GetLeaderBoardType() == LeaderboardSearchParams.LeaderboardType.FASTESTLAP );

                m_screen.DoImmediateAction("EnableLeaderboardUserSelection", false );
                break;
            }
        }

        /// <summary>
        /// Starts the 2 s settle window used in mach_update and shows the waiting display; calling
        /// it again restarts the window.
        /// </summary>
        private void lock_leaderboards()
        {
            m_leaderboard_lock_counter = 0.0f;
            m_leaderboards_locked = true;
            activate_waiting_display(true);
        }

        /// <summary>
        /// Toggles which board variant is queried; the title changes now and the query waits for
        /// the lock.
        /// </summary>
        private void switch_global_local_leaderboard()
        {
            lock_leaderboards();

            m_use_global_boards = !m_use_global_boards;
            set_global_title_display( m_use_global_boards, m_favorite_pid );
        }

        /// <summary>
        /// Rebuilds the title from the current search cursor; it is called after every cursor step
        /// because the board type may have changed.
        /// </summary>
        private void adjust_search_title()
        {
            LeagueType league = m_leaderboard_search.GetSeries();
            m_screen.DoImmediateAction( "SetLeaderboardTitle", new TitleDisplayInfo(m_leaderboard_search.GetLeaderBoardType(),
                                                                                    LeaderboardSearchParams.GetLeaderboardTypeInfo(m_leaderboard_search.GetLeaderBoardType()).displayText,
                                                                                    LeaderboardHelper.GetKindPublicString( m_leaderboard_search.GetTimeFrame() ),
                                                                                    convert_track_id_to_string(m_leaderboard_search.GetTrackId()),
                                                                                    m_uses_sim_physics,
                                                                                    league == LeagueType.MAX ? null : LeagueManager.Instance.GetLeagueInfo( league ).logo,
                                                                                    m_leaderboard_search.GetCurrentPageCount() ) );

            // Recomputed here because a search step can move onto or off a fastest-lap board
            // without any mode change.
            m_screen.DoImmediateAction( "DisplayBumperButtons", m_state == ScreenState.LEADERBOARD && m_leaderboard_search.GetLeaderBoardType() == LeaderboardSearchParams.LeaderboardType.FASTESTLAP );
            // The vehicle button is also kept on in NORMAL, where it means Change My Vehicle.
            m_screen.DoImmediateAction( "DisplayVehicleButton", (m_state == ScreenState.NORMAL || (m_state == ScreenState.LEADERBOARD && m_leaderboard_search.GetLeaderBoardType() == LeaderboardSearchParams.LeaderboardType.FASTESTLAP) ) );
        }

        /// <summary>
        /// Fetches the server totals; with no net model it does nothing, and when the model reports
        /// an error it runs the error handling instead of querying.
        /// </summary>
        private IEnumerator update_counts()
        {
            GameState.INetGameModel ngm = GameState.GSProxy.gameState.GetNetGameModel();
            if( ngm == null )
                yield break;
            if( ngm.HasError() )
            {
                yield return handle_mp_errors( ngm );
                yield break;
            }
            
            ProductiveCoroutine<StatsResponse> get_stats = new ProductiveCoroutine<StatsResponse>( ngm.GetStats() );
            yield return get_stats;
            // When the request yields no value the previous numbers stay on screen.
            if( get_stats.HasValue() )
            {
                StatsResponse stats = get_stats.Value();
                m_screen.DoImmediateAction("UpdateRacers", stats.active_players );
                m_screen.DoImmediateAction("UpdateTotalLobbies", stats.active_lobbies );
                m_screen.DoImmediateAction("UpdateDailyRaces", stats.races_in_last_24hours);
                m_screen.DoImmediateAction("UpdateTotalRaces", stats.total_races );
            }
            
        }

        /// <summary>
        /// Builds the leaderboard name for the current search, queries the first MAX_USERS_DISPLAY
        /// entries for its timeframe and pushes them to the screen; it follows the same null-model
        /// and error rules as update_counts.
        /// </summary>
        private IEnumerator update_leaderboard()
        {
            GameState.INetGameModel ngm = GameState.GSProxy.gameState.GetNetGameModel();
            if( ngm == null )
                yield break;
            if( ngm.HasError() )
            {
                yield return handle_mp_errors( ngm );
                yield break;
            }

            // The first refresh after a lock hides the waiting display, which then stays hidden
            // until the next lock.
            if( m_searched_leaderboard_entries_at_least_once == false )
            {
                activate_waiting_display(false);
            }

            TrackId track_id = m_leaderboard_search.GetTrackId();            

            // Stability help off maps to NoStability and on maps to SimulationStability, so each
            // group of players sees its own boards.
            LeaderboardHelper.SimulationMode sim_status = m_uses_sim_physics ? LeaderboardHelper.SimulationMode.NoStability : LeaderboardHelper.SimulationMode.SimulationStability;

            string lb_name = null;
            switch( m_leaderboard_search.GetLeaderBoardType() )
            {
            case LeaderboardSearchParams.LeaderboardType.FASTESTLAP:
                // Passing null as the persona selects the global board; the local board is keyed
                // by the favourite persona.
                lb_name = LeaderboardHelper.GetBestLapTimeName( track_id, m_leaderboard_search.GetSeries(), sim_status, m_use_global_boards ? null : m_favorite_pid );

                // Only fastest-lap boards have a personal best; it is read from the track record
                // at index 0 for the current series and track.
                const int BEST_LAP_INDEX = 0;
                float best_lap = GameState.GSProxy.playerState.GetTrackRecord( m_leaderboard_search.GetSeries(), track_id, BEST_LAP_INDEX ).fastest_lap;
                m_screen.DoImmediateAction("SetPersonalBest", best_lap );
                break;
            case LeaderboardSearchParams.LeaderboardType.RACES:
                lb_name = LeaderboardHelper.GetRacesCompletedName( track_id, m_leaderboard_search.GetSeries(), sim_status, m_use_global_boards ? null : m_favorite_pid );
                // Boards without a personal best send -1, the same value activate_waiting_display
                // uses.
                m_screen.DoImmediateAction("SetPersonalBest", -1f );
                break;
            case LeaderboardSearchParams.LeaderboardType.WINS:
                lb_name = LeaderboardHelper.GetWinsName( track_id, m_leaderboard_search.GetSeries(), sim_status, m_use_global_boards ? null : m_favorite_pid );
                m_screen.DoImmediateAction("SetPersonalBest", -1f );
                break;
            case LeaderboardSearchParams.LeaderboardType.MAX:
            // Any other board type leaves the name null and still runs the query below.
            default:
                lb_name = null;
                break;
            }

            ProductiveCoroutine<LeaderboardQueryResponse> get_leaderboards = new ProductiveCoroutine<LeaderboardQueryResponse>( ngm.LeaderboardQuery( lb_name, m_leaderboard_search.GetTimeFrame(), START_SEARCH, MAX_USERS_DISPLAY ) );
            yield return get_leaderboards;
            if( get_leaderboards.HasValue() )
            {
                LeaderboardQueryResponse leaderboards = get_leaderboards.Value();
                m_screen.DoImmediateAction( "SetLeaderboards", new LeaderboardEntryInfo( leaderboards.entries, m_leaderboard_search.GetLeaderBoardType() ) );

                // Any non-empty result allows user selection; an empty one disables it just as a
                // failed query does.
                m_users_found = leaderboards.entries.Length > 0;
            }
            else
            {
                // A failed query still refreshes the list, with a null entry array, so old entries
                // are not left on screen.
                m_screen.DoImmediateAction( "SetLeaderboards", new LeaderboardEntryInfo( null, m_leaderboard_search.GetLeaderBoardType() ) );
                m_users_found = false;
            }
            
            // In LEADERBOARD the user button is Switch Timeframe and stays visible even with no
            // entries.
            m_screen.DoImmediateAction("DisplayUserButton", m_users_found || m_state == ScreenState.LEADERBOARD );
            // A user list that turns empty while the player is picking from it returns the screen
            // to NORMAL.
            if( m_users_found == false && m_state == ScreenState.USER_SELECTION )
            {
                m_state = ScreenState.NORMAL;
                adjust_display();
            }
        }

        /// <summary>
        /// Sends the global/local flag together with the driver's car-number image, which is null
        /// for a missing or invalid persona.
        /// </summary>
        private void set_global_title_display( bool is_global, PersonaId driver_id )
        {
            m_screen.DoImmediateAction( "SetGlobalTitle", new GlobalTitleInfo( is_global, get_car_num_image(driver_id) ) );
        }

        /// <summary>
        /// Shows or hides the waiting display and keeps
        /// m_searched_leaderboard_entries_at_least_once as its inverse; turning it on also hides
        /// the personal best and blocks user selection until new entries arrive.
        /// </summary>
        private void activate_waiting_display( bool activate )
        {
            m_screen.DoImmediateAction( "DisplayWaiting", activate );
            m_searched_leaderboard_entries_at_least_once = !activate;
            if( activate )
            {
                m_users_found = false;
                m_screen.DoImmediateAction( "SetPersonalBest", -1f );
            }
        }

        /// <summary>
        /// A null track, as for boards not tied to a track, gives a null name; otherwise the name
        /// is looked up by id in the game's track list.
        /// </summary>
        private string convert_track_id_to_string( TrackId track_id )
        {
            if( track_id == null )
                return null;

            ITrackList track_list = GameState.GSProxy.gameState.GetGameDataProvider().trackList;
            return ((IDataList<ITrackInfo, TrackId>)track_list).GetById( track_id ).trackName;
        }

        private Sprite get_car_num_image( PersonaId persona_id )
        {
            if( persona_id == null || persona_id == PersonaId.INVALID_PERSONA_ID )
                return null;

            return PersonaAssetWarehouse.GetCarNumberImageByPersonaId( persona_id );
        }

        /// <summary>
        /// Opens the platform's player info view for the user, then ends at once; the coroutine
        /// form lets mach_update run it through update_yield.
        /// </summary>
        private IEnumerator view_user_info( string user )
        {
            PlatformProxy.platformUserFeatures.GetPlayerTools().ViewPlayerInfo( user );
            yield break;
        }

        /// <summary>
        /// Reports the net model's errors with catch_bounce_error as the callback; if any of them
        /// set drop_out, the screen returns m_return_value and the update loop ends.
        /// </summary>
        private IEnumerator handle_mp_errors( GameState.INetGameModel ngm )
        {
            yield return MultiplayerErrorHelper.ReportErrors( ngm, new System.Action<GameState.INetError>( catch_bounce_error ) );
            if( m_return_value.drop_out )
            {
                SetReturnValue( m_return_value );
                m_should_exit = true;
            }
        }

        /// <summary>
        /// Flags a drop-out for any error that says the user should go back to the main menu;
        /// handle_mp_errors acts on the flag after reporting.
        /// </summary>
        private void catch_bounce_error( GameState.INetError error )
        {
            if( error.UserShouldGetBouncedToMainMenu() )
            {
                m_return_value.drop_out = true;
            }
        }

        /// <summary>
        /// Opens the leaderboard selection popup seeded with the current board type, track and
        /// series; an accepted choice replaces those three and keeps the current timeframe, and the
        /// title and list are refreshed whether or not it was accepted.
        /// </summary>
        private IEnumerator run_leaderboard_search_popup()
        {
            Multiplayer_LeaderboardSelectionHandler handler = new Multiplayer_LeaderboardSelectionHandler( m_leaderboard_search.GetLeaderBoardType(),
                                                                                                           m_leaderboard_search.GetTrackId(),
                                                                                                           m_leaderboard_search.GetSeries() );
            yield return MachUIWindowManager.DoScreen( handler );

            Multiplayer_LeaderboardSelectionReturn retval = handler.GetReturnValue();
            if( retval.accept )
            {
                m_leaderboard_search.SetSearch( retval.leaderboardType, m_leaderboard_search.GetTimeFrame(), retval.series, retval.track );
            }

            adjust_search_title();
            yield return update_leaderboard();
        }
    } // End of class Multiplayer_HomeHandler

    /// <summary>
    /// Payload for the SetLeaderboardTitle screen action, built by adjust_search_title; trackName
    /// and leagueLogo may be null.
    /// </summary>
    public struct TitleDisplayInfo
    {
        public string categoryName;
        public string subCategoryName;
        public string trackName;
        public bool simPhysics;
        public Sprite leagueLogo;

        public LeaderboardSearchParams.LeaderboardType boardType;
        public int pageNumber;

        public TitleDisplayInfo( LeaderboardSearchParams.LeaderboardType board_type, string category_name, string sub_category_name, string track_name, bool sim_physics, Sprite league_logo, int page_number )
        {
            trackName = track_name;
            categoryName = category_name;
            subCategoryName = sub_category_name;
            simPhysics = sim_physics;
            leagueLogo = league_logo;
            boardType = board_type;
            pageNumber = page_number;
        }
    };

    /// <summary>
    /// Payload for the SetGlobalTitle screen action; carNum is null when there is no valid persona.
    /// </summary>
    public struct GlobalTitleInfo
    {
        public bool isGlobal;
        public Sprite carNum;

        public GlobalTitleInfo( bool is_global, Sprite car_num )
        {
            isGlobal = is_global;
            carNum = car_num;
        }
    };

    /// <summary>
    /// Payload for the SetLeaderboards screen action; entryList is null when the query returned no
    /// value.
    /// </summary>
    public struct LeaderboardEntryInfo
    {
        public LeaderboardEntry[] entryList;
        public LeaderboardSearchParams.LeaderboardType boardType;

        public LeaderboardEntryInfo( LeaderboardEntry[] _entries, LeaderboardSearchParams.LeaderboardType board_type )
        {
            entryList = _entries;
            boardType = board_type;
        }
    };
} // End of namespace DORNEMEX.UI.Screens.Multiplayer_Home
