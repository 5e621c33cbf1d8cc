/*
 * Walks the quick race flow with simulated key presses: driver selection, track selection, the
 * race itself, and what the game shows and stores afterwards. Races run with the throttle key held
 * from the start press until the Output log reports the finish, then wait for the screen to
 * settle. Assertions read the rendered screen, the log lines, and the game and player state.
 * Further tests add a connected wheel, a split screen race with a device profile written under
 * DataDir, and the demo run through the program's Main.
 */
using System.IO;
using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.Input;
using UnityEngine;
using Xunit;
using UInput = UnityEngine.Input;

namespace Game.Tests
{
    public class QuickRaceTests : Host
    {
        /// <summary>
        /// Reads the selected drivers anew on each call, so it returns what driver selection last
        /// stored.
        /// </summary>
        static ISelectedDriverInfo driver( int player ) { return GSProxy.gameState.GetSelectedDrivers()[player]; }

        void open_quick_race()
        {
            BootToTitle();
            Press( KeyCode.Return );
            UntilStill( "QUICK RACE" );
            Press( KeyCode.Return );
            UntilStill( "ACE ASHFORD" );
        }

        /// <summary>Holds the throttle through the race the press starts, until track selection is back and still.</summary>
        void race( KeyCode start, string back = "Laps" )
        {
            // Control goes down before the start press, so the throttle is held from the race's
            // first frame, and it stays down until the log reports the finish. The assertion fails
            // the test if RunUntil returns false first.
            UInput.KeyDown( KeyCode.LeftControl );
            Press( start );
            Assert.True( PlayerLoop.RunUntil( () => Output.Exists( l => l.StartsWith( "[race] finished" ) ) ) );
            UInput.KeyUp( KeyCode.LeftControl );
            UntilStill( back );
            // Then waits until 120 frames have passed since the last screen change, so the next
            // screen has settled before the caller reads it; the outcome of this wait is not
            // asserted.
            PlayerLoop.RunUntil( () => Time.frameCount - PlayerLoop.lastChangeFrame >= 120 );
        }

        [Fact]
        public void Driver_selection_changes_driver_and_scheme_and_only_accept_stores_them()
        {
            open_quick_race();
            Assert.Contains( "FORD CUP_01_A", PlayerLoop.Screen() );
            // Space swaps the highlighted driver's scheme between its _A and _B appearances, and a
            // second Space swaps back.
            Press( KeyCode.Space );
            Assert.Contains( "CHEVY CUP_01_B", PlayerLoop.Screen() );
            Press( KeyCode.Space );
            Assert.Contains( "FORD CUP_01_A", PlayerLoop.Screen() );
            // Left from the starting driver reaches a different driver, and two Rights go back
            // past the starting one to the driver accepted below.
            Press( KeyCode.LeftArrow );
            Assert.Contains( "REX RUSK", PlayerLoop.Screen() );
            Press( KeyCode.RightArrow );
            Press( KeyCode.RightArrow );
            Assert.Contains( "BO BRANDT", PlayerLoop.Screen() );
            Press( KeyCode.Return );
            UntilStill( "Laps" );
            // Accepting stores the driver's persona together with its _A appearance.
            Assert.Equal( new PersonaId( "CUP_02" ), driver( 0 ).base_persona_id );
            Assert.Equal( new CarAppearanceId( "CUP_02_A" ), driver( 0 ).appearance_id );

            Press( KeyCode.Escape );
            UntilStill( "BO BRANDT" );
            // Right then Escape leaves without accepting, so the stored driver stays the one
            // accepted before.
            Press( KeyCode.RightArrow );
            Press( KeyCode.Escape );
            UntilStill( "QUICK RACE" );
            Assert.Equal( new PersonaId( "CUP_02" ), driver( 0 ).base_persona_id );
        }

        [Fact]
        public void Track_selection_shows_the_tracks_events_and_record_and_a_race_comes_back_counted_up()
        {
            open_quick_race();
            Press( KeyCode.Return );
            UntilStill( "Laps" );
            // A snapshot of the starting track, showing its name, the day event, and "--" for a
            // record not yet set.
            string screen = PlayerLoop.Screen();
            Assert.Contains( "Charlotte", screen );
            Assert.Contains( "DAY", screen );
            Assert.Contains( "--", screen );
            // Space switches to the track's night event; Tab opens a screen showing damage, and
            // Escape closes it.
            Press( KeyCode.Space );
            Assert.Contains( "NIGHT", PlayerLoop.Screen() );
            Press( KeyCode.Tab );
            UntilStill( "Damage" );
            Press( KeyCode.Escape );
            Press( KeyCode.LeftArrow );
            Assert.Contains( "Talladega", PlayerLoop.Screen() );

            race( KeyCode.Return );
            Assert.Contains( Output, l => l.StartsWith( "[race] TALLADEGA_DAY:" ) );
            TrackRecord record = GSProxy.playerState.GetTrackRecord( LeagueType.CUP, new TrackId( "Talladega" ), TrackRecordIDs.RACE );
            // The finished race counts once in the track record, the record's rating is on screen,
            // and the save file has been written under DataDir.
            Assert.Equal( 1, record.races );
            Assert.Contains( record.rating.ToString(), PlayerLoop.Screen() );
            Assert.True( File.Exists( Path.Combine( DataDir, "SaveData", "savedata.dat" ) ) );

            // A win at Talladega unlocks its challenge; Play Now runs it.
            Assert.Equal( 1, record.win_badge_count );
            Assert.Contains( "Draft Duel", PlayerLoop.Screen() );
            Assert.Contains( "BO BRANDT CHALLENGES YOU", PlayerLoop.Screen() );
            // Return now starts the challenge, which runs with its own lap count and challenger.
            race( KeyCode.Return );
            Assert.Contains( Output, l => l.StartsWith( "[race] TALLADEGA_DAY: 4 laps" ) && l.EndsWith( "challenge by CUP_02" ) );
            // Only the scenario at index 0 is unlocked.
            Assert.Equal( new[] { 0 }, GSProxy.playerState.unlockedScenarios );
        }

        [Fact]
        public void A_plugged_in_wheel_at_rest_leaves_the_keyboards_held_throttle_to_win()
        {
            // Connected before boot; with the wheel untouched, the keyboard's held throttle still
            // decides the race.
            UInput.ConnectJoystick( "B669" );
            open_quick_race();
            Press( KeyCode.Return );
            UntilStill( "Laps" );
            race( KeyCode.Return );
            Assert.Contains( Output, l => l.StartsWith( "[race] finished: place 1 of" ) );
        }

        [Fact]
        public void Split_screen_gives_player_2_a_pad_races_both_and_shows_the_rolling_season()
        {
            string profiles = Path.Combine( DataDir, "DeviceProfiles" );
            Directory.CreateDirectory( profiles );
            // A profile for device PAD1 that maps the accept control to Button3, written before
            // boot.
            File.WriteAllText( Path.Combine( profiles, "PAD1.txt" ), "Name: My Pad\nDeviceId: PAD1\nControl: Accept/Race Info (A)\n Source: Button3\nEnd Control\n" );
            BootToTitle();
            Press( KeyCode.Return );
            UntilStill( "QUICK RACE" );
            // Down picks the second main menu entry, which leads to a player 2 prompt after driver
            // selection.
            Press( KeyCode.DownArrow );
            Press( KeyCode.Return );
            UntilStill( "ACE ASHFORD" );
            Press( KeyCode.Return );
            UntilStill( "PLAYER 2" );
            UInput.ConnectJoystick( "PAD1" );
            // Two frames run after connecting before the new joystick's first press.
            PlayerLoop.RunFrames( 2 );
            // Button3 acts as accept through the profile: the first press is awaited until "Player
            // 2" shows, and the second leads on to track selection.
            Press( KeyCode.Joystick1Button3 );
            UntilStill( "Player 2" );
            Press( KeyCode.Joystick1Button3 );
            UntilStill( "Laps" );

            // A split screen race comes back to the season update screen, so the wait is for its
            // leader marker instead of track selection.
            race( KeyCode.Return, "[LEADER]" );
            Assert.Contains( Output, l => l.StartsWith( "[race] CHARLOTTE_DAY:" ) && l.Contains( "SPLIT" ) );
            Assert.Contains( "PLAYER 2", PlayerLoop.Screen() );
            Assert.Contains( "[LEADER]", PlayerLoop.Screen() );
            // Return moves on to player 2's choice.
            Press( KeyCode.Return );
            UntilStill( "PLAYER 2'S CHOICE" );

            // The rolling season is in the save: after a restart it still holds the race.
            PlayerLoop.Reset();
            Example.Scenes.RegisterAll();
            // Only the game state is replaced, so the season has to come back from the save.
            GSProxy.gameState = new GameState();
            BootToUI();
            Assert.Single( GSProxy.gameState.GetRollingSeasonTracker().GetList( ParticipantId.QUICKRACE_PLAYER_ID[1] ), e => e != null );
        }

        [Fact]
        public void The_demo_shows_its_races_and_exit_races_a_button_with_its_driver_and_AI_strength_and_exit_quits()
        {
            // The start command without the throttle: exit is clicked once the race and its replay are over.
            Assert.Equal( 0, Example.Program.Main( new[] { "--data", DataDir, "--demo", "TRACK3", "EXIT_GAME" } ) );
            Assert.Contains( Output, l => l.Contains( "Charlotte (90)\nDover Downs (95)\nTalladega (100)\nEXIT" ) );
            Assert.Contains( Output, l => l.StartsWith( "[race] TALLADEGA_DAY:" ) && l.Contains( "AI Medium at 100%" ) );
            Assert.Equal( new PersonaId( "TRUCK_01" ), driver( 0 ).base_persona_id );
            // The exit button is clicked only after the replay is over.
            Assert.True( Output.IndexOf( "[race] replay over" ) < Output.IndexOf( "[button] EXIT_GAME" ) );
            // The app's quit is the last log line.
            Assert.Equal( "[app] quit", Output[^1] );
        }
    }
}
