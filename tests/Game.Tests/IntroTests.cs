/*
 * Drives the first-start profile screens through the game's player loop with simulated keys, then
 * checks the screen text and the settings and save that result. Single screens are opened over the
 * main menu. open starts DoScreen on a coroutine and waits until one more line carries the
 * screen's title. run sets m_done when DoScreen returns, so a test reads m_done right after a key
 * to tell whether that key closed the screen. The other tests boot a real first start and go
 * through the profile, or stop part way, then reset the loop and boot again on the same save to
 * see whether the profile comes back.
 */
using System.Collections;
using System.Linq;
using DORNEMEX.GameState;
using DORNEMEX.Globals;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Screens.Intro_InputSelection;
using DORNEMEX.UI.Screens.Intro_MachDifficultySelection;
using DORNEMEX.UI.Screens.Intro_MachShowDriverLicense;
using DORNEMEX.UI.Screens.Intro_MachShowSpeedPoints;
using DORNEMEX.UI.Screens.Intro_MachWelcome;
using UnityEngine;
using Xunit;
using Device = DORNEMEX.UI.Screens.Intro_InputSelection.Intro_InputSelectionReturn.ReturnValue;
using Experience = DORNEMEX.UI.Screens.Intro_MachDifficultySelection.Intro_MachDifficultySelectionReturn.ReturnValue;

namespace Game.Tests
{
    /// <summary>The first-start profile screens, each opened over the main menu as the program opens them.</summary>
    public class IntroTests : Host
    {
        /// <summary>
        /// Set false by open and true by run once the screen's DoScreen has finished; it always
        /// belongs to the screen opened last.
        /// </summary>
        bool m_done;

        static string screen() { return PlayerLoop.Screen(); }

        /// <summary>How many lines show the text: the intro may already be up under the screen opened.</summary>
        static int shown( string text ) { return screen().Split( '\n' ).Count( l => l.Contains( text ) ); }

        /// <summary>Over the main menu, or the intro if it runs at once: Press waits until the screen is still.</summary>
        void to_main_menu()
        {
            BootToTitle();
            Press( KeyCode.Return );
        }

        /// <summary>Opens the screen as the program does, until one more line shows the text; m_done once it has gone.</summary>
        void open( IScreenHandler handler, string text )
        {
            // A count is used rather than Contains because an intro underneath may already show
            // the same text; the wait below needs the count to grow, for example from 1 to 2.
            int before = shown( text );
            m_done = false;
            // DoScreen runs on a coroutine hosted by MessageRelay.Instance, so the test keeps
            // pressing keys while the screen waits for input.
            MessageRelay.Instance.StartCoroutine( run( handler ) );
            Assert.True( PlayerLoop.RunUntil( () => shown( text ) > before ) );
            // Then waits until nothing on screen has changed for 20 frames, so the screen is still
            // before the first key; this wait is not asserted.
            PlayerLoop.RunUntil( () => Time.frameCount - PlayerLoop.lastChangeFrame >= 20 );
        }

        IEnumerator run( IScreenHandler handler )
        {
            // Yields until the handler's screen has closed; only then does m_done flip.
            yield return MachUIWindowManager.DoScreen( handler );
            m_done = true;
        }

        [Fact]
        public void Input_choice_gives_the_controller_or_the_wheel_once_its_setup_is_accepted()
        {
            to_main_menu();
            var handler = new Intro_InputSelectionHandler();
            open( handler, "CHOOSE YOUR INPUT DEVICE" );
            // Each option is followed by its marker line, so this pins CONTROLLER as the default.
            Assert.Contains( "CONTROLLER\n[Selected]\nWHEEL\n[Unselected]", screen() );
            Press( KeyCode.RightArrow );
            Assert.Contains( "CONTROLLER\n[Unselected]\nWHEEL\n[Selected]", screen() );
            // Accepting WHEEL opens the wheel setup, which starts at 900 degrees, instead of
            // returning from the chooser.
            Press( KeyCode.Return, 40 );
            Assert.Contains( "Device Rotation Range: 900 degrees", screen() );
            // Escape leaves the setup but not the chooser: its rows are gone and m_done is still
            // false.
            Press( KeyCode.Escape, 40 );
            Assert.DoesNotContain( "Device Rotation Range", screen() );
            Assert.False( m_done );
            // Accept reopens the setup with WHEEL still selected, one left turns 900 into 720, and
            // accept returns WHEEL with steeringRange 720 written to the settings.
            Press( KeyCode.Return, 40 );
            Press( KeyCode.LeftArrow );
            Press( KeyCode.Return, 60 );
            Assert.True( m_done );
            Assert.Equal( Device.WHEEL, handler.GetReturnValue().selection );
            Assert.Equal( 720, GSProxy.playerState.GetSettingsData().steeringRange );

            // A fresh handler with no key moved returns CONTROLLER on a single accept, with no
            // setup in between.
            handler = new Intro_InputSelectionHandler();
            open( handler, "CHOOSE YOUR INPUT DEVICE" );
            Press( KeyCode.Return );
            Assert.True( m_done );
            Assert.Equal( Device.CONTROLLER, handler.GetReturnValue().selection );
        }

        [Fact]
        public void Driving_experience_gives_the_card_selected_with_left_and_right()
        {
            to_main_menu();
            // NORMAL is selected first; right moves to EXPERT, and accept closes the screen at
            // once.
            var handler = new Intro_MachDifficultySelectionHandler();
            open( handler, "CHOOSE YOUR DRIVING EXPERIENCE" );
            Assert.Contains( "NORMAL\n[Selected]\nA more casual experience", screen() );
            Assert.Contains( "EXPERT\n[Unselected]\nA more challenging experience", screen() );
            Press( KeyCode.RightArrow );
            Assert.Contains( "EXPERT\n[Selected]", screen() );
            Press( KeyCode.Return );
            Assert.True( m_done );
            Assert.Equal( Experience.EXPERT, handler.GetReturnValue().selection );

            handler = new Intro_MachDifficultySelectionHandler();
            open( handler, "CHOOSE YOUR DRIVING EXPERIENCE" );
            // Right then left comes back to NORMAL before accept.
            Press( KeyCode.RightArrow );
            Press( KeyCode.LeftArrow );
            Press( KeyCode.Return );
            Assert.True( m_done );
            Assert.Equal( Experience.NORMAL, handler.GetReturnValue().selection );
        }

        /// <summary>The popup shows its text; accept closes it.</summary>
        void accept_closes( IScreenHandler handler, string text )
        {
            // before is taken ahead of open, so after accept the count must fall back to it, for
            // example 0, then 1 while shown, then 0 again, even if an intro underneath shows the
            // same text.
            int before = shown( text );
            open( handler, text );
            Press( KeyCode.Return, 60 );
            Assert.True( m_done );
            Assert.Equal( before, shown( text ) );
        }

        [Fact]
        public void Welcome_licence_and_speed_points_popups_show_their_text_and_accept_closes_each()
        {
            to_main_menu();
            // The welcome text contains the name GSProxy gives for player 0, so it matches
            // whatever name the boot produced.
            accept_closes( new Intro_MachWelcomeHandler(), "Welcome " + GSProxy.GetPlayerName( 0 ) + "! To get started" );
            accept_closes( new Intro_MachShowDriverLicenseHandler(), "YOUR DRIVER LICENSE" );

            // The caret-marked label is checked to vanish after accept rather than the count of
            // the opening text.
            open( new Intro_MachShowSpeedPointsHandler(), "You earn them in every race" );
            Assert.Contains( "^ SPEED POINTS", screen() );
            Press( KeyCode.Return, 60 );
            Assert.True( m_done );
            Assert.DoesNotContain( "^ SPEED POINTS", screen() );
        }

        /// <summary>The game's first start (or one cut short), up to the input choice.</summary>
        void to_profile()
        {
            BootToUI();
            // Waits for the prompt and then 30 more frames before accepting, then waits until the
            // input chooser is still.
            Assert.True( RunUntilScreen( "PRESS ACCEPT TO START" ) );
            PlayerLoop.RunFrames( 30 );
            Press( KeyCode.Return );
            UntilStill( "CHOOSE YOUR INPUT DEVICE" );
        }

        /// <summary>The controller, the experience and the popups, to the main menu.</summary>
        void finish_profile( bool expert )
        {
            // Return accepts the default CONTROLLER, which closes the chooser at once, and then
            // the experience cards come up.
            Press( KeyCode.Return );
            UntilStill( "EXPERT" );
            if ( expert ) { Press( KeyCode.RightArrow ); }
            // These accepts take the experience card and then the popups that follow, up to the
            // main menu.
            for ( int i = 0; i < 4; ++i ) { Press( KeyCode.Return, 60 ); }
            UntilStill( "QUICK RACE" );
        }

        [Fact]
        public void The_first_start_shows_the_profile_screens_applies_the_choices_and_a_later_start_skips_them()
        {
            to_profile();
            finish_profile( true );
            // EXPERT is stored, the wheel hint stays off because the controller was chosen, and a
            // save now exists.
            Assert.Equal( DORNEMEX.GameState.Settings.Experience.EXPERT, GSProxy.playerState.GetSettingsData().experience );
            Assert.False( GSProxy.playerState.GetSettingsAddenda().GetSettingsAddendum1Data().wheelHint );
            Assert.True( DORNEMEX.Utility.MemCard.MemCardSystem.SaveExists() );

            // Restarts the loop and registers the scenes again without removing the save, so the
            // second boot reads it and goes from the title prompt straight to QUICK RACE with
            // EXPERT still set.
            PlayerLoop.Reset();
            Example.Scenes.RegisterAll();
            BootToUI();
            Assert.True( RunUntilScreen( "PRESS ACCEPT TO START" ) );
            PlayerLoop.RunFrames( 30 );
            Press( KeyCode.Return );
            Assert.True( RunUntilScreen( "QUICK RACE" ) );
            Assert.Equal( DORNEMEX.GameState.Settings.Experience.EXPERT, GSProxy.playerState.GetSettingsData().experience );
        }

        [Fact]
        public void A_first_start_cut_short_after_the_wheel_setup_shows_the_profile_again()
        {
            to_profile();
            // Right and accept pick WHEEL and open its setup; the second accept confirms the setup
            // and the experience cards show.
            Press( KeyCode.RightArrow );
            Press( KeyCode.Return, 40 );
            Press( KeyCode.Return, 60 );
            UntilStill( "CHOOSE YOUR DRIVING EXPERIENCE" );
            // A save exists already here, before any experience is chosen, yet after the restart
            // the boot still reaches the input chooser and not the main menu.
            Assert.True( DORNEMEX.Utility.MemCard.MemCardSystem.SaveExists() );

            PlayerLoop.Reset();
            Example.Scenes.RegisterAll();
            to_profile();
            Assert.DoesNotContain( "QUICK RACE", screen() );
        }

        /// <summary>From the main menu to quick race's track selection: its laps at Charlotte.</summary>
        int charlotte_laps()
        {
            // The first accept takes QUICK RACE and the second takes the next screen, reaching
            // track selection.
            Press( KeyCode.Return );
            UntilStill( "ACE ASHFORD" );
            Press( KeyCode.Return );
            UntilStill( "Charlotte" );
            // Takes the number in front of " Laps", so "12 Laps" gives 12; with no such text the
            // match is empty and int.Parse throws.
            return int.Parse( System.Text.RegularExpressions.Regex.Match( screen(), @"(\d+) Laps" ).Groups[1].Value );
        }

        [Fact]
        public void Expert_races_longer_than_normal_at_the_same_track()
        {
            to_profile();
            finish_profile( false );
            int normal = charlotte_laps();

            PlayerLoop.Reset();
            Example.Scenes.RegisterAll();
            // Deleting the save after the reset makes the second boot a first start again, so the
            // profile shows and EXPERT can be chosen.
            System.IO.File.Delete( System.IO.Path.Combine( DataDir, "SaveData", "savedata.dat" ) );
            to_profile();
            finish_profile( true );
            // The track is the same, so only the experience differs between the two lap counts.
            Assert.True( charlotte_laps() > normal );
        }
    }
}
