/*
 * Drives the options menu from the title with simulated keys, then checks the screen rows, the
 * settings held by GSProxy, the audio mixer and the save file. open_options keeps a copy of the
 * save's bytes before entering the menu, so saved_anew tells whether a later accept wrote the
 * save. choose counts down from the first entry, so its argument is the entry's place in the menu:
 * 0 is GAME SETTINGS and 6 is LEGAL. Several tests restart the loop with PlayerLoop.Reset and
 * RegisterAll and boot again on the same save to see what was kept.
 */
using System;
using System.IO;
using System.Linq;
using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.GameState.Settings;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.Screens.Options_ControllerGamepadOrWheel;
using DORNEMEX.UI.MachUI;
using DORNEMEX.Utility.Coroutines;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class OptionsTests : Host
    {
        static string screen() { return PlayerLoop.Screen(); }
        /// <summary>
        /// Read anew on each use, so it follows a replaced PlayerState, as in the restart test.
        /// </summary>
        static Data settings { get { return GSProxy.playerState.GetSettingsData(); } }
        /// <summary>
        /// The restart test rewrites this file directly.
        /// </summary>
        string save_file { get { return Path.Combine( DataDir, "SaveData", "savedata.dat" ); } }

        /// <summary>From the title to the options menu, with keys.</summary>
        byte[] m_saved;

        /// <summary>The save was written since the options opened.</summary>
        bool saved_anew() { return !File.ReadAllBytes( save_file ).SequenceEqual( m_saved ); }

        void open_options()
        {
            BootToTitle();
            // The save as it stands right after the boot; any write from here on makes saved_anew
            // true.
            m_saved = File.ReadAllBytes( save_file );
            Press( KeyCode.Return );
            Assert.True( RunUntilScreen( "[Selected]" ) );
            PlayerLoop.RunFrames( 20 );
            // Options is seven rows below the entry selected on arrival.
            press( KeyCode.DownArrow, 7 );
            Press( KeyCode.Return );
            Assert.True( RunUntilScreen( "GAME SETTINGS" ) );
            PlayerLoop.RunFrames( 20 );
        }

        void press( KeyCode key, int times ) { for ( int i = 0; i < times; ++i ) { Press( key ); } }

        /// <summary>Moves down to the options entry and takes it.</summary>
        void choose( int entry )
        {
            // Assumes the cursor is on the first entry, as it is on opening and again after a
            // sub-screen closes in these tests.
            press( KeyCode.DownArrow, entry );
            Press( KeyCode.Return, 40 );
        }

        /// <summary>The text of the row with that label ("Music: 80").</summary>
        static string row( string label ) { return screen().Split( '\n' ).First( l => l.StartsWith( label + ": " ) ); }

        [Fact]
        public void Options_menu_lists_seven_entries_and_cancel_goes_back()
        {
            open_options();
            // Marker lines such as [Selected] are dropped, so the seven names come out in order
            // from GAME SETTINGS.
            var lines = screen().Split( '\n' ).Where( l => !l.StartsWith( "[" ) ).ToList();
            Assert.Equal( new[] { "GAME SETTINGS", "CONTROLS", "SCREEN", "SOUND", "AGE VERIFICATION", "MUSIC CREDITS", "LEGAL" },
                lines.SkipWhile( l => l != "GAME SETTINGS" ).Take( 7 ) );
            Assert.DoesNotContain( "[Disabled]", screen() );
            Press( KeyCode.Escape, 40 );
            Assert.Contains( "QUICK RACE", screen() );
            Assert.DoesNotContain( "GAME SETTINGS", screen() );
        }

        [Fact]
        public void Sound_previews_at_once_saves_on_yes_and_restores_on_discard()
        {
            open_options();
            choose( 3 );
            Assert.Equal( "Music: 80", row( "Music" ) );
            Press( KeyCode.RightArrow );
            // One right previews at once: Music 80 becomes 90, stored as 9, and the music mixer
            // reads -2.5 with nothing saved yet; the mixer values fit 2.5 per step below 10, so 9
            // gives -2.5, 8 gives -5 and 5 gives -12.5.
            Assert.Equal( -2.5f, DORNEMEXAudioMixerManager.GetVolume( DORNEMEXAudioMixerManager.Mixer.MAIN_MUSIC ) );
            Assert.False( saved_anew() );
            // Accept asks first; the second accept answers yes, storing 9 and writing the save.
            Press( KeyCode.Return );
            Assert.Contains( "Would you like to save your changes?", screen() );
            Press( KeyCode.Return, 60 );
            Assert.Equal( 9, settings.musicVolume );
            Assert.True( saved_anew() );

            choose( 3 );
            press( KeyCode.DownArrow, 1 );
            // On the effects row three lefts go from 8 to 5, giving -12.5; escape offers the
            // discard, and taking it puts back 8 and -5.
            press( KeyCode.LeftArrow, 3 );
            Assert.Equal( -12.5f, DORNEMEXAudioMixerManager.GetVolume( DORNEMEXAudioMixerManager.Mixer.MAIN_EFFECTS ) );
            Press( KeyCode.Escape );
            Assert.Contains( "Discard Changes", screen() );
            Press( KeyCode.Return, 60 );
            Assert.Equal( 8, settings.sfxVolume );
            Assert.Equal( -5f, DORNEMEXAudioMixerManager.GetVolume( DORNEMEXAudioMixerManager.Mixer.MAIN_EFFECTS ) );

            choose( 3 );
            Press( KeyCode.RightArrow );
            // Y puts the rows back to their defaults: the 90 saved earlier, raised to 100, shows
            // as 80 again.
            Press( KeyCode.Y );
            Assert.Equal( "Music: 80", row( "Music" ) );
        }

        [Fact]
        public void Screen_adjustment_writes_the_scale_on_accept_only()
        {
            open_options();
            choose( 2 );
            // Adjustment 60 goes with scale 1.0; escape keeps 1.0, while thirty lefts and accept
            // store 0.925, which is 0.0025 per step.
            Assert.Equal( "Screen Adjustment: 60", row( "Screen Adjustment" ) );
            press( KeyCode.LeftArrow, 30 );
            Press( KeyCode.Escape, 40 );
            Assert.Equal( 1.0f, settings.screenScaleFactor );

            choose( 2 );
            press( KeyCode.LeftArrow, 30 );
            Press( KeyCode.Return, 40 );
            Assert.Equal( 0.925f, settings.screenScaleFactor, 4 );
            Assert.True( saved_anew() );
        }

        [Fact]
        public void Age_verification_trims_the_days_and_only_an_old_enough_date_verifies()
        {
            open_options();
            choose( 4 );
            // Twelve lefts land on January, and 31 rights then reach day 31.
            press( KeyCode.LeftArrow, 12 );
            Assert.Equal( "Month: January", row( "Month" ) );
            Press( KeyCode.DownArrow );
            press( KeyCode.RightArrow, 31 );
            Assert.Equal( "Day: 31", row( "Day" ) );
            // Up and one right move the month to February, which trims day 31 to that month's
            // length in the current year, 28 or 29.
            Press( KeyCode.UpArrow );
            Press( KeyCode.RightArrow );
            Assert.Equal( "Day: " + DateTime.DaysInMonth( DateTime.Today.Year, 2 ), row( "Day" ) );

            // A date this recent is not old enough: confirming stores unverified, yet the save is
            // still written.
            Press( KeyCode.Return );
            Assert.Contains( "Are you sure?", screen() );
            Press( KeyCode.Return, 60 );
            Assert.False( settings.playerAgeIsVerified );
            Assert.True( saved_anew() );

            choose( 4 );
            // Twenty lefts on the row two down move that value back far enough for the same
            // confirm to verify.
            press( KeyCode.DownArrow, 2 );
            press( KeyCode.LeftArrow, 20 );
            Press( KeyCode.Return );
            Press( KeyCode.Return, 60 );
            Assert.True( settings.playerAgeIsVerified );
        }

        [Fact]
        public void Legal_scrolls_while_held_and_credits_close_on_accept()
        {
            open_options();
            choose( 6 );
            Assert.Contains( "The legal notices of the game are shown here.", screen() );
            // Found before scrolling; holding PageDown for 30 frames moves its position above
            // zero.
            var scroller = UnityEngine.Object.FindObjectOfType<MachTextScroller>();
            Input.KeyDown( KeyCode.PageDown );
            PlayerLoop.RunFrames( 30 );
            Input.KeyUp( KeyCode.PageDown );
            Assert.True( scroller.scrollPosition > 0f );
            // Accept closes the legal notices; escape closes the credits, back to the options
            // menu.
            Press( KeyCode.Return, 60 );
            Assert.DoesNotContain( "LEGAL NOTICES", screen() );

            choose( 5 );
            Assert.Contains( "MUSIC CREDITS\n", screen() );
            Press( KeyCode.Escape, 60 );
            Assert.Contains( "GAME SETTINGS", screen() );
        }

        [Fact]
        public void Controller_settings_save_the_sensitivities_and_test_mode_restores_them()
        {
            open_options();
            choose( 1 );
            Assert.Contains( "CONTROLLER", screen() );
            // Accept on CONTROLLER opens its settings with steering at 0.5.
            Press( KeyCode.Return, 40 );
            Assert.Equal( "Steering Sensitivity: 0.5", row( "Steering Sensitivity" ) );

            // Right changes the row three down, and X applies it in test mode, so the settings
            // already hold 0.6; escape from test mode restores 0.5, while the screen keeps 0.6 for
            // the accept and confirm that store and save it.
            press( KeyCode.DownArrow, 3 );
            Press( KeyCode.RightArrow );
            Press( KeyCode.X );
            Assert.Equal( 0.6f, settings.steeringSensitivity, 4 );
            Press( KeyCode.Escape );
            Assert.Equal( 0.5f, settings.steeringSensitivity, 4 );

            Press( KeyCode.Return );
            Press( KeyCode.Return, 60 );
            Assert.Equal( 0.6f, settings.steeringSensitivity, 4 );
            Assert.True( saved_anew() );
        }

        [Fact]
        public void Wheel_setup_saves_the_rotation_then_wheel_settings_open()
        {
            open_options();
            choose( 1 );
            // Right picks WHEEL; its setup starts at 900, and one left gives 720, saved before the
            // wheel settings open.
            Press( KeyCode.RightArrow );
            Press( KeyCode.Return, 40 );
            Assert.Contains( "Device Rotation Range: 900 degrees", screen() );
            Press( KeyCode.LeftArrow );
            Press( KeyCode.Return, 60 );
            Assert.Equal( 720, settings.steeringRange );
            Assert.True( RunUntilScreen( "Shift Type: Paddle" ) );

            // The rotation row is hidden: the first right changes the first row shown.
            Press( KeyCode.RightArrow );
            // Accept and confirm store this 0.6 in wheelSteeringSensitivity, which is apart from
            // the controller's steeringSensitivity.
            Assert.Equal( "Steering Sensitivity: 0.6", row( "Steering Sensitivity" ) );
            Press( KeyCode.Return );
            Press( KeyCode.Return, 60 );
            Assert.Equal( 0.6f, settings.wheelSteeringSensitivity, 4 );
        }

        [Fact]
        public void Choosing_the_wheel_sets_the_wheel_hint_kept_on_the_next_run()
        {
            open_options();
            choose( 1 );
            Press( KeyCode.RightArrow );
            Press( KeyCode.Return, 40 );
            Press( KeyCode.Return, 60 );
            Assert.True( RunUntilScreen( "Shift Type: Paddle" ) );
            // Accepting the setup unchanged still sets the wheel hint, and after a restart it is
            // read back from the save.
            Assert.True( GSProxy.playerState.GetSettingsAddenda().GetSettingsAddendum1Data().wheelHint );

            PlayerLoop.Reset();
            Example.Scenes.RegisterAll();
            BootToUI();
            Assert.True( GSProxy.playerState.GetSettingsAddenda().GetSettingsAddendum1Data().wheelHint );
        }

        [Fact]
        public void Controller_mapping_clears_a_row_and_maps_through_the_popup()
        {
            open_options();
            choose( 1 );
            // Two rights from CONTROLLER pick the mapping entry.
            press( KeyCode.RightArrow, 2 );
            Press( KeyCode.Return, 40 );
            Assert.Contains( "PLAYER 1 CONTROLS", screen() );
            Press( KeyCode.X );
            // X clears the row under the line "0", leaving "--".
            Assert.Equal( "--", screen().Split( '\n' ).SkipWhile( l => l != "0" ).Skip( 1 ).First() );
            // Accept opens the mapping popup, and the next accept maps, shown as "0new info"; Y
            // then moves to player 2.
            Press( KeyCode.Return, 90 );
            Press( KeyCode.Return, 60 );
            Assert.Contains( "0new info", screen() );
            Press( KeyCode.Y );
            Assert.Contains( "PLAYER 2 CONTROLS", screen() );
        }

        [Fact]
        public void Gamepad_or_wheel_chooser_returns_the_pressed_button()
        {
            BootToTitle();
            var chooser = new Options_ControllerGamepadOrWheelHandler();
            // Opened through DoScreen without keys; HandleButton with "wheel" stands for the
            // click, sets use_wheel and closes the chooser, whose component is then gone.
            DORNEMEXCoroutine.StartCoroutine( MachUIWindowManager.DoScreen( chooser ) );
            PlayerLoop.RunFrames( 5 );
            UnityEngine.Object.FindObjectOfType<Options_ControllerGamepadOrWheel>().HandleButton( "wheel" );
            PlayerLoop.RunFrames( 5 );
            Assert.True( chooser.retval.use_wheel );
            Assert.Null( UnityEngine.Object.FindObjectOfType<Options_ControllerGamepadOrWheel>() );
        }

        [Fact]
        public void Game_settings_store_the_race_settings_on_accept()
        {
            open_options();
            choose( 0 );
            Assert.Equal( "Damage: Light", row( "Damage" ) );
            // Right turns Damage from Light to full; four rows down, two rights give
            // PQRSetting.QUALIFY, and accept stores both.
            Press( KeyCode.RightArrow );
            press( KeyCode.DownArrow, 4 );
            press( KeyCode.RightArrow, 2 );
            Press( KeyCode.Return, 60 );
            Assert.Equal( DamageSettings.FULL_DAMAGE, settings.damage );
            Assert.Equal( PQRSetting.QUALIFY, GSProxy.gameState.GetGameStatePolicy().pqrSetting );

            choose( 0 );
            // Left on the second row and then escape; the race length read from the game state is
            // PERCENT_7.
            Press( KeyCode.DownArrow );
            Press( KeyCode.LeftArrow );
            Press( KeyCode.Escape, 60 );
            Assert.Equal( TrackSettingsConfig.RaceLengthType.PERCENT_7, GSProxy.gameState.GetTrackSettingsData().raceLength );
        }

        [Fact]
        public void Saved_settings_are_there_after_a_restart_and_another_version_starts_afresh()
        {
            open_options();
            choose( 0 );
            Press( KeyCode.LeftArrow );
            Press( KeyCode.Return, 60 );
            Assert.Equal( DamageSettings.NO_DAMAGE, settings.damage );

            PlayerLoop.Reset();
            Example.Scenes.RegisterAll();
            // A new PlayerState drops the settings held in memory, so NO_DAMAGE after the boot can
            // only come from the save.
            GSProxy.playerState = new PlayerState();
            BootToUI();
            Assert.Equal( DamageSettings.NO_DAMAGE, settings.damage );

            // XOR with '1' ^ '7' turns a '1' at byte 11 into '7' and a '7' into '1', and flips the
            // same bits of any other value; the rest of the save is kept.
            File.WriteAllBytes( save_file, File.ReadAllBytes( save_file ).Select( ( b, i ) => i == 11 ? (byte)( b ^ '1' ^ '7' ) : b ).ToArray() );
            PlayerLoop.Reset();
            Example.Scenes.RegisterAll();
            // Boot without waiting for the UI, so the state is read as soon as AppManager reports
            // init: the save is refused with SAVE_VERSION_MISMATCH and damage is back to
            // LIGHT_DAMAGE; by the title prompt the error is NONE again.
            Boot();
            PlayerLoop.RunFrames( 1 );
            Assert.True( PlayerLoop.RunUntil( DORNEMEX.Globals.AppManager.IsInited ) );
            Assert.Equal( DamageSettings.LIGHT_DAMAGE, settings.damage );
            Assert.Equal( ApplicationState.ErrorState.SAVE_VERSION_MISMATCH, ApplicationState.GetErrorState() );
            Assert.True( RunUntilScreen( "PRESS ACCEPT TO START" ) );
            Assert.Equal( ApplicationState.ErrorState.NONE, ApplicationState.GetErrorState() );
        }
    }
}
