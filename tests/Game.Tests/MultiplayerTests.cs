/*
 * Drives the multiplayer home, lobby creation and a full online race with simulated keys, then
 * checks the screen text and the log lines in Output. The server side is steered through
 * OnlineServer: the constructor resets it for each test, and tests give it races and scores.
 * open_multiplayer reaches the home from the title. race_from_lobby accepts the create-lobby popup
 * and holds the throttle key until the race ends. PCNetworkConnectionManager.FakeDisconnect is
 * used to check that the net game model is dropped when the game goes back to the main menu.
 */
using DORNEMEX.GameState;
using DORNEMEX.Platform.PC;
using DORNEMEX.Types;
using UnityEngine;
using WebAPI;
using Xunit;
using UInput = UnityEngine.Input;

namespace Game.Tests
{
    public class MultiplayerTests : Host
    {
        /// <summary>
        /// Read once from Steamworks; the server log lines and the boards name the racer by this
        /// persona name.
        /// </summary>
        static readonly string USER = Steamworks.SteamFriends.GetPersonaName();

        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts with OnlineServer reset.
        /// </summary>
        public MultiplayerTests() { OnlineServer.Reset(); }

        void open_multiplayer()
        {
            BootToTitle();
            Press( KeyCode.Return );
            UntilStill( "QUICK RACE" );
            // Multiplayer sits four rows below the entry selected on arrival.
            for ( int i = 0; i < 4; ++i ) { Press( KeyCode.DownArrow ); }
            Press( KeyCode.Return );
            UntilStill( "TOTAL RACES:" );
            // The net game model exists while in multiplayer; the disconnect test checks that it
            // is null again afterwards.
            Assert.NotNull( GSProxy.gameState.GetNetGameModel() );
        }

        /// <summary>Accept on the create-lobby popup, with the throttle held through the race, until the race is over.</summary>
        void race_from_lobby()
        {
            // LeftControl is held rather than pressed and is released only after the "[race]
            // finished" line; asserting RunUntil makes a race that never finishes fail the test.
            UInput.KeyDown( KeyCode.LeftControl );
            Press( KeyCode.Return );
            Assert.True( PlayerLoop.RunUntil( () => Output.Exists( l => l.StartsWith( "[race] finished" ) ) ) );
            UInput.KeyUp( KeyCode.LeftControl );
        }

        [Fact]
        public void Home_shows_the_stats_refreshed_the_leaderboards_and_a_users_profile()
        {
            open_multiplayer();
            Assert.Contains( "TOTAL RACES: 0", PlayerLoop.Screen() );
            // The reported race shows on the home only once UntilStill has let frames run.
            OnlineServer.ReportRace( 1 );
            UntilStill( "TOTAL RACES: 1" );
            // The default settings have stability help on, so the boards are those with stability help.
            OnlineServer.SubmitScore( LeaderboardHelper.GetWinsName( null, DORNEMEX.LeagueType.MAX, LeaderboardHelper.SimulationMode.SimulationStability, null ), ScoreMode.SUM, "RIVAL", 1 );
            // F1 opens the boards on one with no entries; accept moves to the next board, which
            // shows SEARCHING... before it lists RIVAL's one win.
            Press( KeyCode.F1 );
            UntilStill( "Races Completed - Today" );
            Assert.Contains( "NO ENTRIES", PlayerLoop.Screen() );
            Press( KeyCode.Return );
            Assert.Contains( "SEARCHING...", PlayerLoop.Screen() );
            UntilStill( "1. RIVAL  1" );
            Assert.Contains( "Wins - Today", PlayerLoop.Screen() );
            Press( KeyCode.Escape );
            // Tab and accept open the listed user's profile, seen only as a Steam log line.
            Press( KeyCode.Tab );
            Press( KeyCode.Return );
            Assert.Contains( "[steam] profile of RIVAL", Output );
        }

        [Fact]
        public void Create_lobby_rows_follow_the_race_length_and_cancel_creates_nothing()
        {
            open_multiplayer();
            // The defaults are a 4% race length and 20 players, with no voice row.
            Press( KeyCode.Return );
            UntilStill( "CREATE LOBBY" );
            Assert.Contains( "Race Length: 4%", PlayerLoop.Screen() );
            Assert.Contains( "Max. Players: 20", PlayerLoop.Screen() );
            Assert.DoesNotContain( "Voice", PlayerLoop.Screen() );
            // Each change moves one row: Max. Players goes to 21, Flags to black flags only and
            // Stages to off.
            for ( int i = 0; i < 4; ++i ) { Press( KeyCode.DownArrow ); }
            Press( KeyCode.RightArrow );
            Press( KeyCode.DownArrow );
            Press( KeyCode.DownArrow );
            Press( KeyCode.RightArrow );
            Assert.Contains( "Max. Players: 21", PlayerLoop.Screen() );
            Press( KeyCode.DownArrow );
            Press( KeyCode.DownArrow );
            Press( KeyCode.RightArrow );
            Assert.Contains( "Flags: Black Flags Only", PlayerLoop.Screen() );
            Press( KeyCode.DownArrow );
            Press( KeyCode.RightArrow );
            Assert.Contains( "Stages: Off", PlayerLoop.Screen() );
            // Tab puts the changed rows back to their defaults, as Flags and Max. Players show,
            // and escape returns to the home without any "[server] session" line.
            Press( KeyCode.Tab );
            Assert.Contains( "Flags: Off", PlayerLoop.Screen() );
            Assert.Contains( "Max. Players: 20", PlayerLoop.Screen() );
            Press( KeyCode.Escape );
            UntilStill( "Go To Race Lobbies" );
            Assert.DoesNotContain( Output, l => l.StartsWith( "[server] session" ) );
        }

        [Fact]
        public void Online_race_runs_with_the_sessions_settings_and_its_results_reach_the_rolling_season_and_boards()
        {
            open_multiplayer();
            Press( KeyCode.Return );
            UntilStill( "CREATE LOBBY" );
            // These keys change several create-lobby rows; the two log lines below check what
            // reached the server session and the race: track, flags, stages, player count and the
            // single car.
            Press( KeyCode.RightArrow );
            for ( int i = 0; i < 4; ++i ) { Press( KeyCode.DownArrow ); }
            Press( KeyCode.RightArrow );
            Press( KeyCode.RightArrow );
            for ( int i = 0; i < 4; ++i ) { Press( KeyCode.DownArrow ); }
            Press( KeyCode.RightArrow );
            Press( KeyCode.DownArrow );
            Press( KeyCode.RightArrow );
            race_from_lobby();
            Assert.Contains( Output, l => l.StartsWith( "[server] session 1 by " + USER + ": XFINITY IOWA_DAY" ) && l.Contains( "BLACK_FLAGS, 3 stages, 20 players" ) );
            // AI cars off: the player alone.
            Assert.Contains( Output, l => l.StartsWith( "[race] IOWA_DAY" ) && l.Contains( " 1 cars, " ) && l.Contains( "DMG_OFF, FLAGS_BLACK_ONLY, WEAR_1X, 3 stages, practice off, QT_DISABLED" ) );
            // After the race the rolling season shows the player, then points, then CONTINUE leads
            // back to the home with one race counted, and the first board lists the player with 1.
            UntilStill( "ROLLING SEASON" );
            Assert.Contains( USER, PlayerLoop.Screen() );
            UntilStill( "PTS" );
            UntilStill( "CONTINUE" );
            UntilStill( "TOTAL RACES: 1" );
            Press( KeyCode.F1 );
            UntilStill( "1. " + USER + "  1" );
        }

        [Fact]
        public void An_online_races_own_best_lap_is_on_its_tracks_best_lap_board()
        {
            open_multiplayer();
            // An earlier quick race's faster lap stays the track's record, but is not this race's.
            GSProxy.playerState.GetTrackRecord( DORNEMEX.LeagueType.CUP, new DORNEMEX.TrackId( "Charlotte" ), TrackRecordIDs.RACE ).fastest_lap = 20f;
            Press( KeyCode.Return );
            UntilStill( "CREATE LOBBY" );
            race_from_lobby();
            UntilStill( "TOTAL RACES: 1" );
            Press( KeyCode.F1 );
            // Two accepts move from the first board past the wins board to the best lap board.
            Press( KeyCode.Return );
            Press( KeyCode.Return );
            UntilStill( "1. " + USER + "  27.000" );
            Assert.Contains( "Best Lap - Today - Charlotte", PlayerLoop.Screen() );
            Assert.Contains( "MY BEST: 20.000", PlayerLoop.Screen() );
        }

        [Fact]
        public void A_disconnect_returns_to_the_main_menu_offline_also_during_the_rolling_seasons_transition_on()
        {
            open_multiplayer();
            // A disconnect made straight from the home drops back to the main menu and clears the
            // net game model.
            PCNetworkConnectionManager.FakeDisconnect();
            UntilStill( "QUICK RACE" );
            Assert.Null( GSProxy.gameState.GetNetGameModel() );

            for ( int i = 0; i < 4; ++i ) { Press( KeyCode.DownArrow ); }
            Press( KeyCode.Return );
            UntilStill( "TOTAL RACES:" );
            Press( KeyCode.Return );
            UntilStill( "CREATE LOBBY" );
            race_from_lobby();
            // RunUntilScreen returns as soon as the text appears, so the disconnect comes while
            // the rolling season screen is still coming on.
            Assert.True( RunUntilScreen( "ROLLING SEASON" ) );
            PCNetworkConnectionManager.FakeDisconnect();
            UntilStill( "QUICK RACE" );
            Assert.Null( GSProxy.gameState.GetNetGameModel() );
        }
    }
}
