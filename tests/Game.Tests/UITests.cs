/*
 * Drives the front end through a simulated player loop and checks the screen as newline-separated
 * text, in which a tag line such as [Selected] or [Disabled] follows the label it belongs to. Most
 * tests boot to the title through Host, send key presses or joystick input, and advance with
 * PlayerLoop.RunFrames or RunUntilScreen before asserting on that text. Popups are started as
 * coroutines through MachUIWindowManager.DoScreen and given 30 frames to open before input goes to
 * them. The last two tests build a menu and animators straight from GameObjects without booting,
 * and step coroutines by hand.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DORNEMEX;
using DORNEMEX.Input;
using DORNEMEX.UI;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Screens.Popups.MachPopup;
using DORNEMEX.Utility.Coroutines;
using InControl;
using UnityEngine;
using Xunit;
using UInput = UnityEngine.Input;

namespace Game.Tests
{
    public class UITests : Host
    {
        /// <summary>
        /// Static so the static selected() can use it too.
        /// </summary>
        static string screen() { return PlayerLoop.Screen(); }

        [Fact]
        public void Title_shows_entry_or_no_controller_and_accept_leads_to_the_main_menu()
        {
            BootToTitle();
            Assert.DoesNotContain( "NO CONTROLLER CONNECTED", screen() );
            Assert.Contains( "Built: ", screen() );

            // Single throws unless exactly one UnityInputDevice is registered, so the keyboard
            // must be the only such device at boot.
            IMGIInputDevice keyboard = InputSys.Global().GetRegisteredDevices().Single( d => d is InControl.UnityInputDevice );
            InputSys.Global().DeregisterDevice( keyboard );
            // Two frames let the title react to the device change before its text is read again.
            PlayerLoop.RunFrames( 2 );
            Assert.Contains( "NO CONTROLLER CONNECTED", screen() );
            Assert.DoesNotContain( "PRESS ACCEPT TO START", screen() );
            InputSys.Global().RegisterDevice( keyboard );
            PlayerLoop.RunFrames( 2 );
            Assert.Contains( "PRESS ACCEPT TO START", screen() );

            Press( KeyCode.Return );
            Assert.True( RunUntilScreen( "QUICK RACE" ) );
            Assert.DoesNotContain( "PRESS ACCEPT TO START", screen() );
        }

        [Fact]
        public void Title_back_quits_and_a_release_build_hides_the_build_date()
        {
            // Set before booting so the title is built as a release build from its first frame.
            UnityEngine.Debug.isDebugBuild = false;
            BootToTitle();
            Assert.DoesNotContain( "Built: ", screen() );
            Press( KeyCode.Escape, 60 );
            Assert.True( PlayerLoop.quitRequested );
        }

        [Fact]
        public void Main_menu_lists_its_entries_moves_the_selection_and_cancels_to_the_title()
        {
            BootToTitle();
            Press( KeyCode.Return );
            Assert.True( RunUntilScreen( "OPTIONS" ) );
            // OPTIONS is the last entry, so once it shows the list is drawn; the extra frames let
            // the selection settle before it is read.
            PlayerLoop.RunFrames( 30 );
            // Lines starting with '[' are state tags, not labels, so dropping them leaves the ten
            // entries in display order.
            Assert.Equal( new[] { "QUICK RACE", "SPLIT SCREEN", "CHAMPIONSHIP", "CHALLENGES", "CAREER", "MULTIPLAYER", "NEWS FEED",
                "MY DRIVER", "STORE", "OPTIONS" }, screen().Split( '\n' ).Where( l => !l.StartsWith( "[" ) ) );
            Assert.Equal( "QUICK RACE", selected() );
            // No screen leads from CHALLENGES and NEWS FEED: they show disabled, and down passes them.
            Assert.Contains( "CHALLENGES\n[Disabled]", screen() );
            Assert.Contains( "NEWS FEED\n[Disabled]", screen() );
            // The flag is true while the main menu is up and goes back to false when cancelling to
            // the title.
            Assert.True( PlatformProxy.hasUserBegun );

            // Up from the first entry leaves the selection where it is: the menu does not wrap.
            Press( KeyCode.UpArrow );
            Assert.Equal( "QUICK RACE", selected() );
            // Two presses are needed because SPLIT SCREEN lies between; the next one then passes
            // the disabled CHALLENGES straight to CAREER.
            Press( KeyCode.DownArrow );
            Press( KeyCode.DownArrow );
            Assert.Equal( "CHAMPIONSHIP", selected() );
            Press( KeyCode.DownArrow );
            Assert.Equal( "CAREER", selected() );
            // The first press reaches MULTIPLAYER and the second passes the disabled NEWS FEED to
            // MY DRIVER.
            Press( KeyCode.DownArrow );
            Press( KeyCode.DownArrow );
            Assert.Equal( "MY DRIVER", selected() );

            Press( KeyCode.Escape );
            Assert.True( RunUntilScreen( "PRESS ACCEPT TO START" ) );
            Assert.False( PlatformProxy.hasUserBegun );
        }

        /// <summary>The label shown after the button whose animator says Selected.</summary>
        static string selected()
        {
            // If no line is [Selected], IndexOf gives -1 and the index -2 throws, so call this
            // only while a menu shows a selection.
            var lines = screen().Split( '\n' ).ToList();
            return lines[lines.IndexOf( "[Selected]" ) - 1];
        }

        /// <summary>Popups open over the main menu, which reads no input while one is up.</summary>
        void boot_to_main_menu()
        {
            BootToTitle();
            Press( KeyCode.Return );
            // Waiting for the tag rather than a label means the menu has taken a selection, not
            // just drawn its text.
            Assert.True( RunUntilScreen( "[Selected]" ) );
            PlayerLoop.RunFrames( 30 );
        }

        MachPopupHandler run_popup( MachPopupHandler popup )
        {
            // Not awaited: the popup stays open, and the caller closes it by input or ForceCancel
            // before reading GetReturnValue.
            DORNEMEXCoroutine.StartCoroutine( MachUIWindowManager.DoScreen( popup ) );
            PlayerLoop.RunFrames( 30 );
            return popup;
        }

        [Fact]
        public void Message_popup_shows_its_texts_and_only_shown_buttons_answer()
        {
            boot_to_main_menu();
            var one_button = run_popup( new MachPopupHandler( "TITLE", "BODY" ) );
            Assert.Contains( "TITLE\nBODY\nAccept", screen() );
            Assert.DoesNotContain( "Cancel", screen() );
            // With no cancel button, Escape is ignored and the body stays.
            Press( KeyCode.Escape );
            Assert.Contains( "BODY", screen() );
            Press( KeyCode.Return );
            Assert.DoesNotContain( "BODY", screen() );
            Assert.True( one_button.GetReturnValue().accept );

            // An empty accept text shows no accept button, so Return is ignored and only Escape
            // closes it, with accept false.
            var cancel_only = run_popup( new MachPopupHandler( "T", "Q", "", "NO" ) );
            Assert.Contains( "NO", screen() );
            Press( KeyCode.Return );
            Assert.Contains( "Q", screen() );
            Press( KeyCode.Escape );
            // Newlines around Q keep the check from matching a Q in other screen text.
            Assert.DoesNotContain( "\nQ\n", screen() );
            Assert.False( cancel_only.GetReturnValue().accept );

            var two_buttons = run_popup( new MachPopupHandler( "T", "R", "YES", "NO" ) );
            two_buttons.ForceCancel();
            PlayerLoop.RunFrames( 30 );
            Assert.DoesNotContain( "YES", screen() );
            Assert.False( two_buttons.GetReturnValue().accept );

            var accept_text = run_popup( new MachPopupHandler( "T", "S", "OK" ) );
            // With only an accept button shown, ForceCancel leaves the popup open; Return closes
            // it, and the menu selection beneath has not moved.
            accept_text.ForceCancel();
            PlayerLoop.RunFrames( 30 );
            Assert.Contains( "OK", screen() );
            Press( KeyCode.Return );
            Assert.DoesNotContain( "OK", screen() );
            Assert.Equal( "QUICK RACE", selected() );
        }

        [Fact]
        public void Controller_assignment_gives_player_two_the_device_that_presses_accept()
        {
            boot_to_main_menu();
            // The joystick connected here is the only device reporting IsWheel, so Single finds
            // it.
            int pad = UInput.ConnectJoystick( "B669" );
            PlayerLoop.RunFrames( 2 );
            IMGIInputDevice wheel = InputSys.Global().GetRegisteredDevices().Single( d => d.IsWheel() );

            // 1 is the zero-based index of player two, shown as PLAYER 2.
            var cancelled = new MachPopup_ControllerAssignmentHandler( 1 );
            DORNEMEXCoroutine.StartCoroutine( MachUIWindowManager.DoScreen( cancelled ) );
            PlayerLoop.RunFrames( 30 );
            Assert.Contains( "PLAYER 2", screen() );
            Press( KeyCode.Escape );
            Assert.False( cancelled.GetReturnValue().accept );
            Assert.False( InputSys.Global().GetPlayerControls( 1 ).HasPrimaryDevice() );

            var assign = new MachPopup_ControllerAssignmentHandler( 1 );
            DORNEMEXCoroutine.StartCoroutine( MachUIWindowManager.DoScreen( assign ) );
            PlayerLoop.RunFrames( 30 );
            // Button 4 on the wheel answers the popup; the wheel goes to player two and is not
            // also left with player one.
            UInput.SetJoystickButton( pad, 4, true );
            PlayerLoop.RunFrames( 30 );
            Assert.True( assign.GetReturnValue().accept );
            Assert.True( InputSys.Global().GetPlayerControls( 1 ).HasAssociatedDevice( wheel ) );
            Assert.False( InputSys.Global().GetPlayerControls( 0 ).HasAssociatedDevice( wheel ) );
        }

        [Fact]
        public void Unknown_joystick_shows_where_its_template_profile_went_until_accept_and_the_title_under_it_waits()
        {
            BootToTitle();
            UInput.ConnectJoystick( "X999" );
            Assert.True( RunUntilScreen( "UNKNOWN CONTROLLER" ) );
            // The popup text includes the full path of the profile written under DataDir for the
            // unknown name; 10 is the limit given to RunUntilScreen.
            Assert.True( RunUntilScreen( Path.Combine( DataDir, "DeviceProfiles", "X999.txt" ), 10 ) );
            Press( KeyCode.Return, 60 );
            // Return closed the popup only: the title under it still shows and the main menu did
            // not open.
            Assert.DoesNotContain( "UNKNOWN CONTROLLER", screen() );
            Assert.Contains( "PRESS ACCEPT TO START", screen() );
            Assert.DoesNotContain( "QUICK RACE", screen() );
        }

        [Fact]
        public void UI_disabler_hides_the_UI_scene_and_music_stopper_fades_over_six_seconds()
        {
            BootToTitle();
            // Waiting for full volume makes the fade start from 1.
            Assert.True( PlayerLoop.RunUntil( () => MusicPlayer.GetVolume() == 1f ) );
            new GameObject( "Stopper" ).AddComponent<MusicStopper>().StopMusic();
            // At 60 frames a second, 180 frames is 3 s, half the six-second fade, so the volume
            // sits near 0.5; 190 more frames pass the end and playback stops.
            PlayerLoop.RunFrames( 180 );
            Assert.InRange( MusicPlayer.GetVolume(), 0.45f, 0.55f );
            PlayerLoop.RunFrames( 190 );
            Assert.False( MusicPlayer.IsPlaying() );

            new GameObject( "Disabler" ).AddComponent<UIDisabler>().DisableUI();
            PlayerLoop.RunFrames( 1 );
            Assert.DoesNotContain( "PRESS ACCEPT TO START", screen() );
        }

        [Fact]
        public void Vertical_menu_skips_entries_that_cannot_be_chosen()
        {
            // Three buttons for three data entries; the menu finds them through the container set
            // in its serialized field below.
            var buttons = new GameObject( "Buttons" );
            for ( int i = 0; i < 3; ++i )
            {
                new GameObject( "b" + i ).AddComponent<MachVerticalMenuButtonVisualElement>().transform.SetParent( buttons.transform );
            }
            var menu = new GameObject( "Menu" ).AddComponent<MachBasicVerticalMenuController>();
            SerializedFields.Set( menu, "m_button_container", buttons.transform );
            var data = new List<MachBasicMenuDataElement>
            {
                new MachBasicMenuDataElement( "A" ), new MachBasicMenuDataElement( "B", false, false, false ), new MachBasicMenuDataElement( "C" ),
            };
            // Each payload is its index, so the selection is checked by number.
            for ( int i = 0; i < data.Count; ++i ) { data[i].SetPayload( i ); }
            menu.Initialize( data, "A", new DORNEMEXAnimationSystem() );
            // Down from A passes B to C (payload 2), down again at the last entry stays, and up
            // passes B back to A (payload 0).
            run( menu.SelectDown() );
            Assert.Equal( 2, menu.GetSelectedPayload<int>() );
            run( menu.SelectDown() );
            Assert.Equal( 2, menu.GetSelectedPayload<int>() );
            run( menu.SelectUp() );
            Assert.Equal( 0, menu.GetSelectedPayload<int>() );
            Assert.Contains( "[Disabled]", screen() );
        }

        /// <summary>
        /// Steps the enumerator to its end within one call, with no frames passing; yielded values
        /// are ignored, so nested coroutines are not stepped.
        /// </summary>
        static void run( IEnumerator e ) { while ( e.MoveNext() ) { } }

        [Fact]
        public void Transitions_skip_only_when_allowed_and_decorations_clear_when_done()
        {
            var animator = new GameObject( "Anim" ).AddComponent<Animator>();
            var system = new DORNEMEXAnimationSystem();
            var skippable = new DORNEMEXAnimator( animator, "On" );
            // true marks the transition as skippable.
            DORNEMEXCoroutine.StartCoroutine( system.PlayTransition( skippable, true ) );
            PlayerLoop.RunFrames( 2 );
            // The skip succeeds and jumps the state to its end, so normalizedTime is at least 1.
            Assert.True( system.PressSkipButton() );
            Assert.True( animator.GetCurrentAnimatorStateInfo( 0 ).normalizedTime >= 1f );

            var fixed_length = new DORNEMEXAnimator( animator, "Off" );
            DORNEMEXCoroutine.StartCoroutine( system.PlayTransition( fixed_length ) );
            PlayerLoop.RunFrames( 2 );
            // Without the flag the transition refuses the skip.
            Assert.False( system.PressSkipButton() );

            var decoration = new DORNEMEXAnimator( animator, "Glow" );
            system.PlayDecoration( decoration );
            // The decoration counts as playing only after an update; after 20 frames it has ended
            // and the next update clears it.
            system.AnimationUpdate();
            Assert.True( system.IsDecorationPlaying( decoration ) );
            PlayerLoop.RunFrames( 20 );
            system.AnimationUpdate();
            Assert.False( system.IsDecorationPlaying( decoration ) );
        }
    }
}
