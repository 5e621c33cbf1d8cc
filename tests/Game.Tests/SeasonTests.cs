/*
 * Drives a Cup season end to end through the menus, then checks the season rules directly on the
 * model. The first test presses keys through the title, series select and season screens. It holds
 * left control while a race runs, then resets the player loop and boots again to show the finish
 * and event index come back unchanged. The second test starts a season through GSProxy and appends
 * finishing orders straight to its finishes list. After each race it reads the view models to
 * check points, the chase cut, the needs lists and the finish positions.
 */
using System.Collections.Generic;
using System.Linq;
using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.Utility;
using UnityEngine;
using Xunit;
using UInput = UnityEngine.Input;

namespace Game.Tests
{
    public class SeasonTests : Host
    {
        /// <summary>
        /// P stands for the player's entry in every finishing order; the season's participants list
        /// puts it first, ahead of CUP_01 to CUP_06.
        /// </summary>
        const string P = SeasonProgress.PLAYER;

        /// <summary>
        /// Reduces display rows to their participant ids, so a whole ordering can be compared in
        /// one assertion.
        /// </summary>
        static string[] ids( SPParticipantStandingsDisplayRow[] rows ) { return rows.Select( r => r.participantId.value ).ToArray(); }

        [Fact]
        public void A_championship_race_gives_results_standings_and_the_schedule_and_the_season_is_kept()
        {
            BootToTitle();
            Press( KeyCode.Return );
            UntilStill( "QUICK RACE" );
            Press( KeyCode.DownArrow );
            Press( KeyCode.DownArrow );
            Press( KeyCode.Return );
            UntilStill( "SELECT SERIES" );
            Press( KeyCode.Return );
            UntilStill( "CUP SERIES SEASON" );
            // Picking the series and reaching its season screen does not by itself create season
            // progress.
            Assert.Null( GSProxy.gameState.GetSeasonProgress() );
            Press( KeyCode.Escape );
            UntilStill( "ACE ASHFORD" );
            UInput.KeyDown( KeyCode.LeftControl );
            Press( KeyCode.Return );
            // Left control stays down from here until the results show. The race is detected by
            // its log line rather than by screen text.
            Assert.True( PlayerLoop.RunUntil( () => Output.Exists( l => l.StartsWith( "[race] CHARLOTTE_DAY" ) ) ) );
            UntilStill( "YOU" );
            UInput.KeyUp( KeyCode.LeftControl );
            Press( KeyCode.Return );
            UntilStill( "POINTS STANDINGS" );
            Press( KeyCode.Return );
            UntilStill( "Finished" );
            Assert.Contains( "NEXT RACE\nMar 8\nTalladega", PlayerLoop.Screen() );
            // One finished race moves the current event index from 0 to 1, matching Talladega
            // shown as the next race.
            Assert.Equal( 1, GSProxy.gameState.GetSeasonProgress().GetCurrentEventIdx() );
            int place = GSProxy.gameState.GetSeasonProgressPlayerViewModel().GetFinishPos( 0 );
            // Every driver of the standings raced, Ace Ashford's AI car too while the player drove his.
            List<string> raced = ( (SeasonProgress)GSProxy.gameState.GetSeasonProgress() ).finishes[0];
            Assert.All( GSProxy.gameState.GetSeasonProgressViewModel().GetPointsSortedStandings(), r => Assert.Contains( r.participantId.value, raced ) );

            // The loop is reset and the scenes registered again before booting. The assertions
            // below pass only if the player's finish and the event index survive the restart.
            PlayerLoop.Reset();
            Example.Scenes.RegisterAll();
            BootToUI();
            Assert.Equal( place, GSProxy.gameState.GetSeasonProgressPlayerViewModel().GetFinishPos( 0 ) );
            Assert.Equal( 1, GSProxy.gameState.GetSeasonProgress().GetCurrentEventIdx() );
        }

        [Fact]
        public void The_rules_score_places_cut_the_chase_at_each_bracket_and_count_what_is_needed()
        {
            BootToUI();
            SeasonProgress season = GSProxy.gameState.StartSeason( LeagueType.CUP );
            Assert.Equal( new[] { P, "CUP_01", "CUP_02", "CUP_03", "CUP_04", "CUP_05", "CUP_06" }, season.participants );
            // Appends a finishing order straight to the model, without running a race. The view
            // model is fetched again after later races so it reflects them.
            void race( params string[] order ) { season.finishes.Add( order.ToList() ); }

            // Regular bracket: the player wins twice, CUP_06 once, CUP_05 once.
            race( P, "CUP_01", "CUP_02", "CUP_03", "CUP_04", "CUP_05", "CUP_06" );
            race( P, "CUP_02", "CUP_01", "CUP_03", "CUP_04", "CUP_05", "CUP_06" );
            race( "CUP_06", "CUP_03", "CUP_02", "CUP_01", "CUP_04", P, "CUP_05" );
            ISeasonProgressViewModel vm = GSProxy.gameState.GetSeasonProgressViewModel();
            Assert.False( vm.IsChaseActive() );
            SPParticipantStandingsDisplayRow[] points = vm.GetPointsSortedStandings();
            Assert.Equal( new[] { P, "CUP_02", "CUP_01", "CUP_03", "CUP_06", "CUP_04", "CUP_05" }, ids( points ) );
            // Places score 40 for a win, 35 for second, then one point less a place down to 30 for
            // seventh. The player's two wins and a sixth give 40 + 40 + 31 = 111, and the two wins
            // give 10 playoff points.
            Assert.Equal( new[] { 40 + 40 + 31, 10 }, new[] { points[0].championshipPoints, points[0].playoffPoints } );
            // pointsPos is the 0-based place in this points order.
            Assert.Equal( Enumerable.Range( 0, 7 ), points.Select( r => r.pointsPos ) );
            // Outside the top 4 of the next bracket: CUP_06 needs 101 - 100 + 1 = 2 points, one win.
            SPParticipantCriteriaNeededDisplayRow need = vm.GetCurrentNeedPointsList().First();
            Assert.Equal( ( "CUP_06", 2, 1 ), ( need.participantId.value, need.pointsNeeded, need.winsNeeded ) );

            race( "CUP_05", "CUP_04", "CUP_03", "CUP_02", "CUP_01", "CUP_06", P );
            vm = GSProxy.gameState.GetSeasonProgressViewModel();
            // The fourth race closes the regular bracket, and the view model and
            // SeasonProgressUtil both report the chase as active.
            Assert.True( vm.IsChaseActive() );
            Assert.True( SeasonProgressUtil.IsSeasonInChase( season ) );
            SPParticipantStandingsDisplayRow[] chase = vm.GetChaseSortedStandings();
            // After four races the points are: player 141, CUP_02 136, CUP_03 135, CUP_01 134,
            // CUP_05 132. The top four by points go on, and every row after them loses
            // playoff-point eligibility.
            Assert.Equal( new[] { P, "CUP_02", "CUP_03", "CUP_01" }, ids( chase ).Take( 4 ) );
            Assert.All( chase.Skip( 4 ), r => Assert.False( r.playoffPointEligible ) );

            // The first chase race orders the four by playoff points plus the bracket's points; two go on.
            race( "CUP_03", "CUP_01", "CUP_02", P, "CUP_04", "CUP_05", "CUP_06" );
            chase = GSProxy.gameState.GetSeasonProgressViewModel().GetChaseSortedStandings();
            // The player leads on 10 carried playoff points + 33 = 43, ahead of CUP_03 on 0 + 40.
            // CUP_01 (35) and CUP_02 (34) drop out.
            Assert.Equal( new[] { P, "CUP_03" }, ids( chase ).Take( 2 ) );
            // bracketPos numbers the two who go on 0 and 1; the third driver gets -1.
            Assert.Equal( new[] { 0, 1, -1 }, chase.Take( 3 ).Select( r => r.bracketPos ) );
            Assert.Empty( GSProxy.gameState.GetSeasonProgressViewModel().GetCurrentNeedWinsList() );

            race( "CUP_03", P, "CUP_01", "CUP_02", "CUP_04", "CUP_05", "CUP_06" );
            // Six races end the season: four in the regular bracket, then one for each chase
            // round.
            Assert.True( season.IsSeasonFinished() );
            // With every race run, the valid event index stays at 5, the last event, rather than
            // moving past it.
            Assert.Equal( 5, SeasonProgressUtil.GetValidCurrentEventIndex( season ) );
            // GetFinishPos is 0-based: the player finished 1st, 1st, 6th, 7th, 4th and 2nd.
            Assert.Equal( new[] { 0, 0, 5, 6, 3, 1 }, Enumerable.Range( 0, 6 ).Select( GSProxy.gameState.GetSeasonProgressPlayerViewModel().GetFinishPos ) );
            // An event with no recorded finish gives -1.
            Assert.Equal( -1, GSProxy.gameState.GetSeasonProgressPlayerViewModel().GetFinishPos( 6 ) );
        }
    }
}
