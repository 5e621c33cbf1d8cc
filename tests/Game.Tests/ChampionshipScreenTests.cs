/*
 * Drives the championship screens end to end. Each test boots to the main menu, sets up the season
 * state, opens a screen handler through the window manager on a coroutine, then presses keys and
 * checks the rendered text and the handler's return value. open and run share m_done, which turns
 * true only once DoScreen's enumerator has finished. Reading it right after a press tells whether
 * that key closed the screen. season() writes finishing orders straight into a new CUP season, one
 * list per raced event, and the schedule and results screens read them.
 */
using System.Collections;
using System.Collections.Generic;
using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.Globals;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Screens.Common_MachLeagueSelection;
using DORNEMEX.UI.Screens.Common_MachRaceResults;
using DORNEMEX.UI.Screens.Common_MachSeasonSchedule_v01;
using UnityEngine;
using Xunit;
using Return = DORNEMEX.UI.Screens.Common_MachSeasonSchedule_v01.Common_MachSeasonScheduleReturn.ReturnValue;

namespace Game.Tests
{
    public class ChampionshipScreenTests : Host
    {
        /// <summary>
        /// Cleared by open and set by run when the screen's coroutine completes.
        /// </summary>
        bool m_done;

        /// <summary>
        /// A save is written if none exists, so Return on the title leads to the main menu; waiting
        /// until the screen is still lets the next press register.
        /// </summary>
        void to_main_menu()
        {
            BootToTitle();
            Press( KeyCode.Return );
            UntilStill( "QUICK RACE" );
        }

        /// <summary>Opens the screen over the main menu as the program does; m_done once it has gone.</summary>
        void open( IScreenHandler handler, string text )
        {
            // Cleared before the coroutine starts, so a value left by an earlier screen in the
            // same test (the schedule test opens two) can't read as done.
            m_done = false;
            MessageRelay.Instance.StartCoroutine( run( handler ) );
            UntilStill( text );
        }

        IEnumerator run( IScreenHandler handler )
        {
            // The coroutine waits on DoScreen's enumerator, so m_done is set only after the screen
            // has gone.
            yield return MachUIWindowManager.DoScreen( handler );
            m_done = true;
        }

        /// <summary>The CUP season, raced in the given finishing orders.</summary>
        static void season( params string[][] finishes )
        {
            // Each order appended is the result of the next event: the first array is race 1, the
            // second race 2. With two arrays, race 3 is the next race.
            SeasonProgress progress = GSProxy.gameState.StartSeason( LeagueType.CUP );
            foreach ( string[] order in finishes ) { progress.finishes.Add( new List<string>( order ) ); }
        }

        [Fact]
        public void Series_selection_lists_the_series_by_short_name_from_the_current_one_and_accept_returns_it()
        {
            to_main_menu();
            // The league switch runs as a coroutine; the selection screen then opens with XFINITY
            // selected, as the first assert shows.
            MessageRelay.Instance.StartCoroutine( LeagueManager.Instance.SetCurrentLeague( LeagueType.XFINITY ) );
            var handler = new Common_MachLeagueSelectionHandler();
            open( handler, "SELECT SERIES" );
            Assert.Contains( "CUP\n[Unselected]\nXFINITY\n[Selected]\nTRUCK\n[Unselected]", PlayerLoop.Screen() );
            // From XFINITY, Down reaches TRUCK, two Ups reach CUP and one Down returns to XFINITY,
            // so Return yields XFINITY.
            Press( KeyCode.DownArrow );
            Assert.Contains( "TRUCK\n[Selected]", PlayerLoop.Screen() );
            Press( KeyCode.UpArrow );
            Press( KeyCode.UpArrow );
            Assert.Contains( "CUP\n[Selected]", PlayerLoop.Screen() );
            Press( KeyCode.DownArrow );
            Press( KeyCode.Return );
            Assert.True( m_done );
            Assert.Equal( Common_MachLeagueSelectionReturnValue.XFINITY, handler.GetReturnValue().selection );
        }

        [Fact]
        public void Season_schedule_shows_each_event_and_the_raced_ones_results_and_accepts_only_those()
        {
            to_main_menu();
            season( new[] { "CUP_02", SeasonProgress.PLAYER, "CUP_01" }, new[] { "CUP_03", "CUP_01" } );
            // Built with -1, the handler shows the CUP season started above, as the title check
            // confirms.
            var handler = new Common_MachSeasonScheduleHandler_v01( -1 );
            open( handler, "CUP SERIES SEASON" );
            string screen = PlayerLoop.Screen();
            // Race 1 has the player second, giving "Finished 2nd". Race 2 has no player entry,
            // giving "N/A". Race 3 is the first unraced event, so it shows as NEXT RACE and starts
            // selected. The last two events carry CHASE.
            Assert.Contains( "RACE 1\nFeb 16\nCharlotte\nFinished 2nd\n[Unselected]\nRACE 2\nMar 8\nTalladega\nN/A\n[Unselected]\n"
                + "NEXT RACE\nApr 12\nMichigan\n[Selected]\nRACE 4\nMay 3\nDover Downs\n[Unselected]\n"
                + "RACE 5\nSep 14\nKansas City\nCHASE\n[Unselected]\nRACE 6\nNov 6\nNew Hampshire\nCHASE\n[Unselected]", screen );
            Assert.DoesNotContain( "RESULTS", screen );
            // The selected event is unraced, so Return leaves the screen open.
            Press( KeyCode.Return );
            Assert.False( m_done );
            // Left moves back to race 2, which was raced, so RESULTS shows and Return accepts with
            // the zero-based event_index 1.
            Press( KeyCode.LeftArrow );
            Assert.Contains( "RESULTS", PlayerLoop.Screen() );
            Press( KeyCode.Return );
            Assert.True( m_done );
            Assert.Equal( Return.ACCEPT, handler.GetReturnValue().selection );
            Assert.Equal( 1, handler.GetReturnValue().event_index );

            // The preview of a season not begun: nothing is raced, so nothing is accepted.
            var preview = new Common_MachSeasonScheduleHandler_v01( new SeasonId( "TRUCK_SEASON" ) );
            // A season built from a SeasonId has no progress, so Return is ignored and only Escape
            // closes it with EXIT.
            open( preview, "TRUCK SERIES SEASON" );
            Assert.Contains( "RACE 1\nFeb 16\nEldora\n[Selected]", PlayerLoop.Screen() );
            Press( KeyCode.Return );
            Assert.False( m_done );
            Assert.DoesNotContain( "RESULTS", PlayerLoop.Screen() );
            Press( KeyCode.Escape );
            Assert.True( m_done );
            Assert.Equal( Return.EXIT, preview.GetReturnValue().selection );
        }

        [Fact]
        public void Once_the_season_is_finished_every_event_counts_as_raced_from_the_last_one()
        {
            to_main_menu();
            string[] order = { SeasonProgress.PLAYER, "CUP_01" };
            // Six orders fill all six events. The last one puts the player third, so race 6 shows
            // "Finished 3rd". The finished season opens on that event, which has index 5.
            season( order, order, order, order, order, new[] { "CUP_01", "CUP_02", SeasonProgress.PLAYER } );
            var handler = new Common_MachSeasonScheduleHandler_v01( -1 );
            open( handler, "CUP SERIES SEASON" );
            Assert.Contains( "RACE 6\nNov 6\nNew Hampshire\nFinished 3rd\nCHASE\n[Selected]", PlayerLoop.Screen() );
            Assert.Contains( "RESULTS", PlayerLoop.Screen() );
            Press( KeyCode.Return );
            Assert.True( m_done );
            Assert.Equal( 5, handler.GetReturnValue().event_index );
        }

        [Fact]
        public void Race_results_list_the_drivers_in_finishing_order_with_points_and_the_player_marked_and_selected()
        {
            to_main_menu();
            season( new[] { "CUP_02", SeasonProgress.PLAYER, "CUP_01" } );
            // The screen is opened for event 0, whose order is CUP_02, the player, then CUP_01.
            // The rows run 40, 35 and 34 points. The player's row carries the player name and YOU
            // and starts selected.
            open( new Common_MachRaceResultsHandler( 0 ), "Bo Brandt" );
            Assert.Contains( "1\nBo Brandt\n40\n[Unselected]\n2\n" + GSProxy.GetPlayerName( 0 ) + "\nYOU\n35\n[Selected]\n"
                + "3\nAce Ashford\n34\n[Unselected]", PlayerLoop.Screen() );
            Press( KeyCode.Return );
            Assert.True( m_done );
        }
    }
}
