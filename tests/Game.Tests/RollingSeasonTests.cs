/*
 * Checks the rolling season tracker, which keeps each quick race player's latest races in four
 * slots, and the split-screen update screen that shows it. Races are added straight to the
 * tracker. The update screen is opened through MachUIWindowManager and read as two text blocks,
 * one per player. The second test starts from a save without season data and checks that the
 * window slides along and survives a save and a rebuilt game state.
 */
using System.Linq;
using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.Globals;
using DORNEMEX.Platform.PC;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Screens.SplitScreen_RollingSeasonUpdate;
using DORNEMEX.Utility.MemCard;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RollingSeasonTests : Host
    {
        static readonly ParticipantId P1 = ParticipantId.QUICKRACE_PLAYER_ID[0];
        static readonly ParticipantId P2 = ParticipantId.QUICKRACE_PLAYER_ID[1];

        static IRollingSeasonTracker tracker() { return GSProxy.gameState.GetRollingSeasonTracker(); }

        /// <summary>
        /// One entry per slot, oldest first, with null for a slot not yet filled.
        /// </summary>
        static int?[] points( ParticipantId p ) { return tracker().GetList( p ).Select( e => e?.Points ).ToArray(); }

        /// <summary>What each player's display shows: from "PLAYER 1" to "PLAYER 2", and from there on.</summary>
        static string[] players()
        {
            string s = PlayerLoop.Screen();
            int p1 = s.IndexOf( "PLAYER 1" ), p2 = s.IndexOf( "PLAYER 2" );
            // Player 1's block runs up to the "PLAYER 2" header, so that header must come second.
            // If either header is missing, both blocks are empty and the content checks fail.
            return p1 < 0 || p2 < 0 ? new[] { "", "" } : new[] { s.Substring( p1, p2 - p1 ), s.Substring( p2 ) };
        }

        [Fact]
        public void Split_screen_update_marks_the_leader_before_and_after_the_newest_race_and_return_closes_it()
        {
            // Opened over the main menu, which reads input only while on top (the title reads any device).
            BootToTitle();
            Press( KeyCode.Return );
            Assert.True( RunUntilScreen( "QUICK RACE" ) );
            // P1 [9,0,0,3] against P2 [0,5,5,0]: before, 9 against 10; after, 3 against 10.
            var races = new[] { ( "Iowa", 1, 9, 8, 0 ), ( "Eldora", 8, 0, 2, 5 ), ( "Michigan", 7, 0, 2, 5 ), ( "Charlotte", 3, 3, 9, 0 ) };
            foreach ( var (track, p1_place, p1_points, p2_place, p2_points) in races )
            {
                tracker().AddRace( P1, new TrackId( track ), p1_place, p1_points );
                tracker().AddRace( P2, new TrackId( track ), p2_place, p2_points );
            }
            MessageRelay.Instance.StartCoroutine( MachUIWindowManager.DoScreen( new SplitScreen_RollingSeasonUpdateHandler() ) );
            PlayerLoop.RunFrames( 10 );
            // The first view shows each player's three races before the newest one.
            Assert.Contains( "1st 9 PTS | 8th 0 PTS | 7th 0 PTS\nTOTAL 9", players()[0] );
            Assert.Contains( "TOTAL 10\n[LEADER]", players()[1] );
            Assert.DoesNotContain( "[LEADER]", players()[0] );

            // The view then moves on to the three latest races, where player 2 leads.
            Assert.True( PlayerLoop.RunUntil( () => players()[0].Contains( "TOTAL 3" ) && players()[1].Contains( "[LEADER]" ), 600 ) );
            Assert.Contains( "8th 0 PTS | 7th 0 PTS | 3rd 3 PTS", players()[0] );
            Assert.Contains( "2nd 5 PTS | 2nd 5 PTS | 9th 0 PTS\nTOTAL 10", players()[1] );
            Assert.DoesNotContain( "[LEADER]", players()[0] );

            PlayerLoop.RunFrames( 20 ); // the marker's animation ends the transition on; presses before it are not read
            Press( KeyCode.Return );
            Assert.DoesNotContain( "PLAYER 1", PlayerLoop.Screen() );
            Assert.Contains( "QUICK RACE", PlayerLoop.Screen() );
        }

        [Fact]
        public void The_oldest_race_leaves_the_window_and_the_season_is_kept_after_a_restart()
        {
            // Writes a save with empty states to slot 0, stepping its enumerator to the end before
            // boot loads it.
            var old_save = new PCMemCardTransport().Save( 0, "{\"version\":1,\"playerState\":{},\"gameState\":{}}" );
            while ( old_save.MoveNext() ) { }
            BootToUI();
            // That save yields an empty window of four slots.
            Assert.Equal( new int?[] { null, null, null, null }, points( P1 ) );

            tracker().AddRace( P1, new TrackId( "Iowa" ), 2, 7 );
            // A new race fills the newest slot, at the end.
            Assert.Equal( new int?[] { null, null, null, 7 }, points( P1 ) );
            for ( int place = 1; place <= 4; ++place )
            {
                tracker().AddRace( P1, new TrackId( "Eldora" ), place, 10 * place );
            }
            // Four more races push the first one out, so the Iowa race is gone.
            Assert.Equal( new int?[] { 10, 20, 30, 40 }, points( P1 ) );
            Assert.Equal( new int?[] { null, null, null, null }, points( P2 ) );
            // The save runs as a coroutine, and three frames run before the reset.
            MessageRelay.Instance.StartCoroutine( MemCardSystem.Save() );
            PlayerLoop.RunFrames( 3 );

            PlayerLoop.Reset();
            Example.Scenes.RegisterAll();
            // Only the game state is rebuilt, so the season has to come from the save.
            GSProxy.gameState = new GameState();
            BootToUI();
            Assert.Equal( new int?[] { 10, 20, 30, 40 }, points( P1 ) );
            RollingSeasonEvent newest = tracker().GetList( P1 )[3];
            Assert.Equal( (new TrackId( "Eldora" ), 4), (newest.TrackId, newest.Place) );
        }
    }
}
