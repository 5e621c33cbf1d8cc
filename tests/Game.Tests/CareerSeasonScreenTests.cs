/*
 * Opens the career season screens over the main menu: the schedule, points standings, chase
 * standings and playoff grid. The career they use has its TRUCK and CUP seasons joined with a
 * given number of races already run. The tests check which series each screen opens on, how the
 * series are cycled, and what each screen returns. Tab and Space act as the screens' ALT2 and ALT1
 * buttons. run sets m_done once DoScreen ends, so a check right after a key press tells whether
 * that key closed the screen.
 */
using System.Collections;
using System.Collections.Generic;
using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.Globals;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Screens.Common_MachSeasonSchedule_v01;
using DORNEMEX.UI.Screens.Common_PlayoffGrid;
using DORNEMEX.UI.Screens.Common_SeasonStandings_Chase;
using DORNEMEX.UI.Screens.Common_SeasonStandings_Points;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The career's season screens over the main menu, the player in the TRUCK and CUP series.</summary>
    public class CareerSeasonScreenTests : Host
    {
        /// <summary>
        /// Reset by open and set by run once the screen's DoScreen has finished.
        /// </summary>
        bool m_done;

        static string screen() { return PlayerLoop.Screen(); }

        /// <summary>Opens the screen over the main menu as the program does; m_done once it has gone.</summary>
        void open( IScreenHandler handler, string text )
        {
            m_done = false;
            MessageRelay.Instance.StartCoroutine( run( handler ) );
            UntilStill( text );
        }

        /// <summary>
        /// The coroutine started by open; m_done turns true only after the screen has fully gone.
        /// </summary>
        IEnumerator run( IScreenHandler handler )
        {
            yield return MachUIWindowManager.DoScreen( handler );
            m_done = true;
        }

        /// <summary>The main menu up, and a career in TRUCK and CUP with so many races of each run, the player winning.</summary>
        void career( int truck_raced, int cup_raced )
        {
            BootToTitle();
            Press( KeyCode.Return );
            UntilStill( "QUICK RACE" );
            var career = new CareerProgress();
            career.StartSeason();
            foreach ( LeagueType league in new[] { LeagueType.TRUCK, LeagueType.CUP } )
            {
                // Joins the first team of each series in the loaded data as the custom persona.
                career.JoinTeam( GameDataProvider.loaded.leagues.Find( l => l.leagueType == league ).teams[0], CustomPlayerPersona.CUSTOM_PERSONA_ID, CarAppearanceId.CAREER_ID );
                SeasonProgress progress = (SeasonProgress)career.GetSeasonProgressByLeague( league );
                // Each finish is a copy of the participants list in its data order, one per raced
                // event. For example, career(6, 2) marks six truck events and two cup events as
                // raced.
                for ( int i = 0; i < ( league == LeagueType.TRUCK ? truck_raced : cup_raced ); ++i ) { progress.finishes.Add( new List<string>( progress.participants ) ); }
            }
            GSProxy.gameState.career = career;
        }

        [Fact]
        public void Schedule_opens_on_a_series_the_player_is_in_and_ALT2_cycles_them_accepting_raced_events_only()
        {
            career( 6, 2 );
            // The current series is one the player is not in, so the schedule opens on TRUCK
            // instead.
            MessageRelay.Instance.StartCoroutine( LeagueManager.Instance.SetCurrentLeague( LeagueType.XFINITY ) );
            var handler = new Career_SeasonScheduleHandler();
            open( handler, "TRUCK SEASON" );
            // The TRUCK season is finished, the current series' not begun: TRUCK's last race counts as raced.
            Assert.Contains( "RACE 6\nNov 6\nTalladega\nFinished 1st\nCHASE\n[Selected]", screen() );
            // RESULTS is offered because the selected event has been raced.
            Assert.Contains( "RESULTS", screen() );
            Press( KeyCode.Tab );
            UntilStill( "CUP SEASON" );
            // With two CUP races run, the selection sits on the third event, which is the next
            // race.
            Assert.Contains( "NEXT RACE\nApr 12\nMichigan\n[Selected]", screen() );
            Press( KeyCode.Tab );
            UntilStill( "TRUCK SEASON" );
            Press( KeyCode.Return );
            Assert.True( m_done );
            // event_index is 0-based, so RACE 6 comes back as 5.
            Assert.Equal( (5, LeagueType.TRUCK), (handler.GetReturnValue().event_index, handler.GetReturnValue().series_selected) );
            // Opened on CUP event 2, which has not been raced, so Return leaves the screen up.
            // Left moves to event 1, a raced event, and Return accepts it.
            handler = new Career_SeasonScheduleHandler( 2, LeagueType.CUP );
            open( handler, "CUP SEASON" );
            Press( KeyCode.Return );
            Assert.False( m_done );
            Press( KeyCode.LeftArrow );
            Press( KeyCode.Return );
            Assert.True( m_done );
            Assert.Equal( (1, LeagueType.CUP), (handler.GetReturnValue().event_index, handler.GetReturnValue().series_selected) );
        }

        [Fact]
        public void Points_standings_cycle_the_series_with_ALT1_and_offer_the_chase_of_the_one_on_screen()
        {
            career( 2, 4 );
            // CUP with four races run shows no VIEW CHASE, so Tab does not close the screen. Space
            // moves to TRUCK, where VIEW CHASE appears, and Tab there returns CHASE for TRUCK.
            var handler = new Career_SeasonStandings_PointsHandler( LeagueType.CUP );
            open( handler, "Ace Ashford" );
            Assert.DoesNotContain( "VIEW CHASE", screen() );
            Press( KeyCode.Tab );
            Assert.False( m_done );
            Press( KeyCode.Space );
            Assert.Contains( "Max Marlow", screen() );
            Assert.Contains( "VIEW CHASE", screen() );
            Press( KeyCode.Tab );
            Assert.True( m_done );
            Assert.Equal( (Career_SeasonStandings_PointsReturn.STATE.CHASE, LeagueType.TRUCK), (handler.GetReturnValue().next_state, handler.GetReturnValue().league_selected) );
            // Opened on a series the player is not in: ALT2 names that series, the one on screen.
            handler = new Career_SeasonStandings_PointsHandler( LeagueType.XFINITY );
            open( handler, "Gus Garrow" );
            Press( KeyCode.Tab );
            Assert.True( m_done );
            Assert.Equal( LeagueType.XFINITY, handler.GetReturnValue().league_selected );
        }

        [Fact]
        public void Chase_standings_cycle_the_series_before_their_chase_and_ALT2_gives_the_points_of_the_one_on_screen()
        {
            career( 2, 2 );
            // Space moves from TRUCK to CUP, and Tab then asks for CUP's points standings.
            var handler = new Career_SeasonStandings_ChaseHandler( LeagueType.TRUCK );
            open( handler, "Max Marlow" );
            Press( KeyCode.Space );
            Assert.Contains( "Ace Ashford", screen() );
            Press( KeyCode.Tab );
            Assert.True( m_done );
            Assert.Equal( (Career_SeasonStandings_ChaseReturn.STATE.POINTS, LeagueType.CUP), (handler.GetReturnValue().next_state, handler.GetReturnValue().league_selected) );
            // Opened on a series not in the list: ALT2 names that series, the one on screen.
            handler = new Career_SeasonStandings_ChaseHandler( LeagueType.XFINITY );
            open( handler, "Gus Garrow" );
            Press( KeyCode.Tab );
            Assert.True( m_done );
            Assert.Equal( LeagueType.XFINITY, handler.GetReturnValue().league_selected );
            // A TRUCK season without a chase leaves CUP alone in the list: no series button, and ALT1 stays on CUP.
            SeasonInfo trucks = GameDataProvider.loaded.leagues.Find( l => l.leagueType == LeagueType.TRUCK ).season;
            // Keeping only the first bracket and pointing every truck event at it leaves the truck
            // season without a chase.
            trucks.seasonBracketList.RemoveRange( 1, trucks.seasonBracketList.Count - 1 );
            trucks.seasonEventList.ForEach( e => e.seasonBracketIdx = 0 );
            handler = new Career_SeasonStandings_ChaseHandler( LeagueType.CUP );
            open( handler, "Ace Ashford" );
            Assert.DoesNotContain( "SERIES", screen() );
            Press( KeyCode.Space );
            Press( KeyCode.Tab );
            Assert.True( m_done );
            Assert.Equal( LeagueType.CUP, handler.GetReturnValue().league_selected );
        }

        [Fact]
        public void Playoff_grid_opens_on_the_current_series_and_ALT1_cycles_those_in_their_chase()
        {
            // With four races of each series run, the grid opens on TRUCK, the current series,
            // with the player first at 20 points.
            career( 4, 4 );
            MessageRelay.Instance.StartCoroutine( LeagueManager.Instance.SetCurrentLeague( LeagueType.TRUCK ) );
            open( new Career_PlayoffGridHandler(), "PLAYOFF GRID" );
            Assert.Contains( "ROUND 1: 4 DRIVERS\n" + GSProxy.GetPlayerName( 0 ) + "  20\nMax Marlow  0", screen() );
            Assert.Contains( "SERIES", screen() );
            // Space shows CUP's grid, and a second Space comes back to TRUCK, so both series are
            // in their chase.
            Press( KeyCode.Space );
            Assert.Contains( "Ace Ashford  0", screen() );
            Assert.DoesNotContain( "Max Marlow", screen() );
            Press( KeyCode.Space );
            Assert.Contains( "Max Marlow  0", screen() );
        }
    }
}
