/*
 * Builds a Cup season through the model over the main menu, then opens each standings screen's
 * handler through the window manager. It checks rows, panels and the value each handler returns by
 * reading the rendered screen text. Every test calls season first, which boots to the menu, starts
 * the season and appends the finishing orders given. Later changes to progress.finishes show up in
 * a handler created afterwards. Rows are read with the row helper, which relies on the position
 * line sitting just above the driver's name and the entry ending in a bracketed marker line.
 */
using System.Collections.Generic;
using System.Linq;
using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.Globals;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Screens.Common_PlayoffGrid;
using DORNEMEX.UI.Screens.Common_SeasonStandings_Chase;
using DORNEMEX.UI.Screens.Common_SeasonStandings_Points;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The season's standings screens, opened over the main menu on a CUP season built through the model.</summary>
    public class StandingsScreenTests : Host
    {
        const string P = SeasonProgress.PLAYER;
        /// <summary>
        /// The player's display name; the player's row shows it followed by YOU.
        /// </summary>
        static readonly string player = GSProxy.GetPlayerName( 0 );
        /// <summary>
        /// Number order, player last. When these orders are raced, the screens show CUP_01 as Ace
        /// Ashford, CUP_02 as Bo Brandt, CUP_03 as Cal Colter, CUP_04 as Dee Dunmore and CUP_05 as
        /// Eli Ellery.
        /// </summary>
        static readonly string[] in_number_order = { "CUP_01", "CUP_02", "CUP_03", "CUP_04", "CUP_05", "CUP_06", P };

        static string screen() { return PlayerLoop.Screen(); }

        /// <summary>The main menu up, and a new CUP season with these finishing orders raced.</summary>
        SeasonProgress season( params string[][] finishes )
        {
            BootToTitle();
            Press( KeyCode.Return );
            UntilStill( "QUICK RACE" );
            SeasonProgress progress = GSProxy.gameState.StartSeason( LeagueType.CUP );
            foreach ( string[] order in finishes ) { progress.finishes.Add( new List<string>( order ) ); }
            return progress;
        }

        /// <summary>
        /// Repeats one order count times, for seasons where every race ended alike.
        /// </summary>
        static string[][] times( int count, string[] order ) { return Enumerable.Repeat( order, count ).ToArray(); }

        void open( IScreenHandler handler, string title )
        {
            // DoScreen runs as a coroutine on MessageRelay, so the screen appears only as frames
            // run; UntilStill waits for its title.
            MessageRelay.Instance.StartCoroutine( MachUIWindowManager.DoScreen( handler ) );
            UntilStill( title );
        }

        /// <summary>A list row on one line: position, driver, the player's mark, figures and its look.</summary>
        static string row( string driver )
        {
            // Finds the driver's line, then joins from the line above it (the position) through
            // the first later line starting with "[".
            var lines = new List<string>( screen().Split( '\n' ) );
            int at = lines.IndexOf( driver );
            return string.Join( " ", lines.GetRange( at - 1, lines.FindIndex( at, l => l.StartsWith( "[" ) ) - at + 2 ) );
        }

        [Fact]
        public void Points_standings_list_by_points_on_the_player_and_offer_the_chase_until_it_starts()
        {
            // Two races give Ace 40 + 35 = 75 and Bo 35 + 40 = 75, the player 34 + 33 = 67 and Cal
            // 33 + 34 = 67.
            SeasonProgress progress = season( new[] { "CUP_01", "CUP_02", P, "CUP_03", "CUP_04", "CUP_05", "CUP_06" },
                                              new[] { "CUP_02", "CUP_01", "CUP_03", P, "CUP_04", "CUP_05", "CUP_06" } );
            var points = new Common_SeasonStandings_PointsHandler();
            open( points, "POINTS STANDINGS" );
            // A row reads: position, name, points, wins, then playoff points, which are 5 for each
            // win.
            Assert.Equal( "1 Ace Ashford 75 1 5 [Unselected]", row( "Ace Ashford" ) );
            Assert.Equal( "2 Bo Brandt 75 1 5 [Unselected]", row( "Bo Brandt" ) );
            Assert.Equal( "3 " + player + " YOU 67 0 0 [Selected]", row( player ) );
            Assert.Equal( "4 Cal Colter 67 0 0 [Unselected]", row( "Cal Colter" ) );
            // Flo is last in both races, so 30 + 30 = 60.
            Assert.Equal( "7 Flo Fenwick 60 0 0 [Unselected]", row( "Flo Fenwick" ) );
            Press( KeyCode.DownArrow );
            Assert.EndsWith( "[Selected]", row( "Cal Colter" ) );
            Assert.Contains( "VIEW CHASE", screen() );
            // Before the chase, Tab leaves the screen with CHASE as the next state.
            Press( KeyCode.Tab );
            Assert.DoesNotContain( "POINTS STANDINGS", screen() );
            Assert.Equal( Common_SeasonStandings_PointsReturn.STATE.CHASE, points.GetReturnValue().next_state );

            // Once the chase is under way: no chase button, ALT2 does nothing, and the drivers cut show "--".
            progress.finishes.AddRange( times( 2, in_number_order ).Select( o => new List<string>( o ) ) );
            points = new Common_SeasonStandings_PointsHandler();
            open( points, "POINTS STANDINGS" );
            Assert.DoesNotContain( "VIEW CHASE", screen() );
            // The player's 67 + 30 + 30 = 127 places fifth, outside the four who go on, so the
            // playoff figure shows --.
            Assert.Equal( "5 " + player + " YOU 127 0 -- [Selected]", row( player ) );
            Press( KeyCode.Tab );
            Assert.Contains( "POINTS STANDINGS", screen() );
            Press( KeyCode.Escape );
            Assert.DoesNotContain( "POINTS STANDINGS", screen() );
            // Escape is the way out here, and it returns BACK.
            Assert.Equal( Common_SeasonStandings_PointsReturn.STATE.BACK, points.GetReturnValue().next_state );
        }

        [Fact]
        public void Chase_standings_show_the_drivers_inside_the_next_cut_and_the_player_in_the_needs_panels()
        {
            // After three races in number order, Ace has 40 × 3 = 120 with three wins and Dee, in
            // fourth, 33 × 3 = 99.
            season( times( 3, in_number_order ) );
            var chase = new Common_SeasonStandings_ChaseHandler();
            open( chase, "CHASE STANDINGS" );
            Assert.Equal( "1 Ace Ashford 120 3 15 [Selected]", row( "Ace Ashford" ) );
            Assert.Equal( "4 Dee Dunmore 99 0 0 [Unselected]", row( "Dee Dunmore" ) );
            // The standings list, up to the POINTS NEEDED panel, ends at the fourth place, so
            // fifth-placed Eli appears only in the needs panels.
            Assert.DoesNotContain( "Eli Ellery", screen().Substring( 0, screen().IndexOf( "POINTS NEEDED" ) ) );
            // Points needed are fourth place's total minus one's own plus 1: Eli 99 − 96 + 1 = 4,
            // the player 99 − 90 + 1 = 10.
            Assert.Contains( "POINTS NEEDED\nEli Ellery\n4\n" + player + "\nYOU\n10\n", screen() );
            Assert.Contains( "WINS NEEDED\nEli Ellery\n1\n" + player + "\nYOU\n1", screen() );
            Assert.DoesNotContain( "Flo Fenwick", screen() );
            Press( KeyCode.Tab );
            // Tab from the chase screen returns POINTS as the next state.
            Assert.Equal( Common_SeasonStandings_ChaseReturn.STATE.POINTS, chase.GetReturnValue().next_state );
        }

        [Fact]
        public void Playoff_grid_has_a_card_a_round_and_the_champion_and_hides_what_is_still_to_come()
        {
            // The player is fifth in every regular race, so after four races the player is out of
            // the chase.
            string[] regular = { "CUP_01", "CUP_02", "CUP_03", "CUP_04", P, "CUP_05", "CUP_06" };
            SeasonProgress progress = season( times( 4, regular ) );
            open( new Common_PlayoffGridHandler(), "PLAYOFF GRID" );
            // Before any chase race, round 1 lists the four with their playoff points (Ace's four
            // wins × 5 = 20). Round 2 and the champion show names without figures, and round 1's
            // card starts selected.
            Assert.Contains( "ROUND 1: 4 DRIVERS\nAce Ashford  20\nBo Brandt  0\nCal Colter  0\nDee Dunmore  0\n[Selected]\n"
                + "ROUND 2: 2 DRIVERS\nAce Ashford\nBo Brandt\n[Unselected]\nCHAMPION\nAce Ashford\n[Unselected]", screen() );
            Press( KeyCode.Escape );

            // The player, cut after the regular season, wins both chase races; round 1 still lists the four who started it.
            progress.finishes.Add( new List<string> { P, "CUP_04", "CUP_03", "CUP_02", "CUP_01", "CUP_05", "CUP_06" } );
            progress.finishes.Add( new List<string> { P, "CUP_04", "CUP_01", "CUP_03", "CUP_02", "CUP_05", "CUP_06" } );
            open( new Common_PlayoffGridHandler(), "PLAYOFF GRID" );
            // Each round's figure is the carried playoff points plus that round's race points: Ace
            // 20 + 32 = 52 and 20 + 34 = 54; Dee 35 in both. The player's wins do not appear.
            Assert.Contains( "ROUND 1: 4 DRIVERS\nAce Ashford  52\nDee Dunmore  35\nCal Colter  34\nBo Brandt  33\n[Unselected]\n"
                + "ROUND 2: 2 DRIVERS\nAce Ashford  54\nDee Dunmore  35\n[Unselected]\nCHAMPION\nAce Ashford\n[Selected]", screen() );
            // From the selected champion card, left moves the selection to round 2's card.
            Press( KeyCode.LeftArrow );
            Assert.Contains( "Dee Dunmore  35\n[Selected]\nCHAMPION", screen() );
        }
    }
}
