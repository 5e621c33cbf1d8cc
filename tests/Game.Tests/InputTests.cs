/*
 * Exercises the input layer through the test doubles of Unity input. Tests hold keys or set
 * joystick buttons and axes, step frames with PlayerLoop, then read player 0's controls back as
 * digital hits and downs or analog values. Covered areas are key mapping and auto-repeat, gating
 * by UI-enabled, device discovery and association, and which object runs the player update. Also
 * covered are analog smoothing, wheel settings, the additive device that merges several devices,
 * device profile files, and force feedback. Pad profiles are written into the per-test data folder
 * before they are loaded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DORNEMEX;
using DORNEMEX.GameState;
using DORNEMEX.GameState.Settings;
using DORNEMEX.Globals;
using DORNEMEX.Input;
using DORNEMEX.Platform.PC;
using InControl;
using UnityEngine;
using Xunit;
using UInput = UnityEngine.Input;

namespace Game.Tests
{
    public class InputTests : Host
    {
        /// <summary>
        /// The joystick name connected as a wheel throughout. The built-in profile test shows it
        /// comes up with force feedback, a clutch axis and 900 of steering range.
        /// </summary>
        const string TX = "B669";

        /// <summary>
        /// Looked up on each use, so it follows whatever InputSys.Global holds after the current
        /// boot.
        /// </summary>
        static IPlayerControls Player0 { get { return InputSys.Global().GetPlayerControls( 0 ); } }

        /// <summary>For each frame while the key is held and a while after: was it a hit, and was it down.</summary>
        static List<(bool hit, bool down)> hold( KeyCode key, int frames, GameDigitalControlType c, int after = 3 )
        {
            var seen = new List<(bool, bool)>();
            UInput.KeyDown( key );
            for ( int i = 0; i < frames + after; ++i )
            {
                if ( i == frames ) { UInput.KeyUp( key ); }
                PlayerLoop.Frame();
                seen.Add( ( Player0.ButtonHit( c ), Player0.ButtonDown( c ) ) );
            }
            return seen;
        }

        [Fact]
        public void Keyboard_accept_hits_once_and_stays_down_while_held()
        {
            BootToUI();
            foreach ( KeyCode key in new[] { KeyCode.Return, KeyCode.KeypadEnter, KeyCode.A } )
            {
                // Return, KeypadEnter and A each give exactly one hit and 10 down frames for a
                // 10-frame hold, so the release is seen on the first frame after.
                var seen = hold( key, 10, GameDigitalControlType.UI_ACCEPT );
                Assert.Equal( 1, seen.Count( s => s.hit ) );
                Assert.Equal( 10, seen.Count( s => s.down ) );
            }
            // Escape never reaches accept but gives one cancel hit.
            Assert.DoesNotContain( hold( KeyCode.Escape, 5, GameDigitalControlType.UI_ACCEPT ), s => s.down );
            Assert.Equal( 1, hold( KeyCode.Escape, 5, GameDigitalControlType.UI_CANCEL ).Count( s => s.hit ) );
        }

        [Fact]
        public void Held_arrow_repeats_after_three_tenths_then_every_tenth()
        {
            BootToUI();
            var seen = hold( KeyCode.DownArrow, 60, GameDigitalControlType.UI_DOWN );
            // Indices of the frames that reported a hit, in order.
            var hit_frames = seen.Select( ( s, i ) => ( s.hit, i ) ).Where( x => x.hit ).Select( x => x.i ).ToList();
            // 60 frames a second: the first hit, then 0.3 s (18 frames), then every 0.1 s (6 frames);
            // a frame more where the clock's float rounding falls short.
            var gaps = hit_frames.Zip( hit_frames.Skip( 1 ), ( a, b ) => b - a ).ToList();
            // With exact timing, hits land at 0, 18, 24 and so on up to 54, which makes 7 gaps.
            // With the extra frame each time, hits land at 0, 19, 26 and so on up to 54, which
            // makes 6 gaps, since 61 is past the 60 frames.
            Assert.InRange( gaps[0], 18, 19 );
            Assert.All( gaps.Skip( 1 ), g => Assert.InRange( g, 6, 7 ) );
            Assert.InRange( gaps.Count, 6, 7 );
        }

        [Fact]
        public void With_the_UI_disabled_only_the_ignoring_variant_sees_hits()
        {
            BootToUI();
            // While the UI is disabled, ButtonHit reports no UI accept, but the ignoring variant
            // still does.
            InputSys.Global().SetUIEnabled( false );
            UInput.KeyDown( KeyCode.Return );
            bool hit = false, hit_ignoring = false;
            // The flags are OR-ed over four frames, so the hit counts on whichever frame it lands.
            for ( int i = 0; i < 4; ++i )
            {
                PlayerLoop.Frame();
                hit |= Player0.ButtonHit( GameDigitalControlType.UI_ACCEPT );
                hit_ignoring |= Player0.ButtonHitIgnoringUIEnabled( GameDigitalControlType.UI_ACCEPT );
            }
            Assert.False( hit );
            Assert.True( hit_ignoring );
        }

        [Fact]
        public void Input_system_finds_the_pressing_device_and_keeps_persistent_associations()
        {
            BootToUI();
            int wheel = UInput.ConnectJoystick( TX );
            // Two frames let the new joystick be registered as a device.
            PlayerLoop.RunFrames( 2 );
            IMGIInputDevice wheel_device = InputSys.Global().GetRegisteredDevices().Single( d => d.IsWheel() );
            // Nothing is pressed yet, so no device is found.
            Assert.Null( InputSys.Global().FindDevicePressingButton( ControllerDigitalControlType.SOUTH ) );

            // Button 4 of this wheel reads as SOUTH.
            UInput.SetJoystickButton( wheel, 4, true );
            PlayerLoop.RunFrames( 2 );
            Assert.Same( wheel_device, InputSys.Global().FindDevicePressingButton( ControllerDigitalControlType.SOUTH ) );

            Player0.AssociateDevice( wheel_device );
            // Clearing removes the wheel from player 0, but the player still keeps a primary
            // device.
            InputSys.Global().ClearAllDeviceAssociations();
            Assert.False( Player0.HasAssociatedDevice( wheel_device ) );
            Assert.True( Player0.HasPrimaryDevice() );
            // Only indices 0 and 1 exist; 2 throws.
            Assert.Throws<IndexOutOfRangeException>( () => InputSys.Global().GetPlayerControls( 2 ) );

            UInput.DisconnectJoystick( wheel );
            PlayerLoop.RunFrames( 2 );
            // After the disconnect is processed, the wheel is gone from the registered list.
            Assert.DoesNotContain( wheel_device, InputSys.Global().GetRegisteredDevices() );
        }

        [Fact]
        public void Update_mode_moves_the_player_update_to_the_race_relayer()
        {
            BootToUI();
            var relayer = new GameObject( "Race" ).AddComponent<DORNEMEXRaceMessageRelayer>();
            // One frame lets the new component start before the mode switch.
            PlayerLoop.RunFrames( 1 );
            // In AT_TRACK mode the player update runs from the relayer. With the relayer disabled,
            // the held Return is not seen; enabling it shows the key within one frame.
            InputSys.Global().SetUpdateMode( InputSystemUpdateModeType.AT_TRACK );
            relayer.enabled = false;
            UInput.KeyDown( KeyCode.Return );
            PlayerLoop.RunFrames( 3 );
            Assert.False( Player0.ButtonDown( GameDigitalControlType.UI_ACCEPT ) );

            relayer.enabled = true;
            PlayerLoop.RunFrames( 1 );
            Assert.True( Player0.ButtonDown( GameDigitalControlType.UI_ACCEPT ) );

            // Back in UI mode the global update runs again, so the release is seen even with the
            // relayer disabled.
            InputSys.Global().SetUpdateMode( InputSystemUpdateModeType.UI );
            relayer.enabled = false;
            UInput.KeyUp( KeyCode.Return );
            PlayerLoop.RunFrames( 2 );
            Assert.False( Player0.ButtonDown( GameDigitalControlType.UI_ACCEPT ) );

            // A scene run on its own: back at the track, the global update is let go as well.
            AppManager.SetAppRunMode( AppManager.AppRunModeType.SCENE_ONLY );
            // The relayer is still disabled from above, so nothing updates the player and the held
            // Return stays unseen.
            InputSys.Global().SetUpdateMode( InputSystemUpdateModeType.AT_TRACK );
            UInput.KeyDown( KeyCode.Return );
            PlayerLoop.RunFrames( 3 );
            // The run mode is put back before the assert, so it is restored even when the assert
            // fails.
            AppManager.SetAppRunMode( AppManager.AppRunModeType.GAME_PROJECT );
            Assert.False( Player0.ButtonDown( GameDigitalControlType.UI_ACCEPT ) );
        }

        static float analog( GameAnalogControlType c ) { return Player0.GetGameControllerState().GetAnalog( c ); }

        [Fact]
        public void Pad_steering_and_pedals_are_smoothed_by_sensitivity()
        {
            BootToUI();
            // Right arrow steers and left control throttles. The throttle is released after four
            // frames while the steer is held through all twelve.
            UInput.KeyDown( KeyCode.RightArrow );
            UInput.KeyDown( KeyCode.LeftControl );
            var throttle = new List<float>();
            for ( int i = 0; i < 12; ++i )
            {
                if ( i == 4 ) { UInput.KeyUp( KeyCode.LeftControl ); }
                PlayerLoop.Frame();
                throttle.Add( analog( GameAnalogControlType.THROTTLE ) );
            }
            // Sensitivity 0.5: a tenth of the way up each step, 0.55 of the way down, 0 below 0.005.
            int up = throttle.FindIndex( v => v > 0f );
            // Rising, each step moves a tenth of the remaining way to 1: 0.1, then 0.1 + 0.09 =
            // 0.19, then 0.19 + 0.081 = 0.271.
            Assert.Equal( 0.1f, throttle[up], 4 );
            Assert.Equal( 0.19f, throttle[up + 1], 4 );
            Assert.Equal( 0.271f, throttle[up + 2], 4 );
            // The first frame that falls is where the release takes effect; each falling step
            // keeps 0.45 of the value.
            int down = Enumerable.Range( up + 1, throttle.Count - up - 1 ).First( i => throttle[i] < throttle[i - 1] );
            Assert.Equal( throttle[down - 1] * 0.45f, throttle[down], 4 );
            // From about 0.34, six falls at 0.45 drop below 0.005 within the twelve frames and
            // snap to 0.
            Assert.Equal( 0f, throttle.Last() );

            // After n rising frames the steer is 1 - 0.9^n; with up at 0 that is 1 - 0.9^12, about
            // 0.718. A rightward steer gives STEER_RIGHT the same value and STEER_LEFT 0.
            Assert.Equal( 1f - (float)Math.Pow( 0.9, throttle.Count - up ), analog( GameAnalogControlType.STEER ), 3 );
            Assert.Equal( 0f, analog( GameAnalogControlType.STEER_LEFT ) );
            Assert.Equal( analog( GameAnalogControlType.STEER ), analog( GameAnalogControlType.STEER_RIGHT ) );
        }

        [Fact]
        public void Wheel_steering_and_pedals_follow_the_wheel_settings_and_the_clutch_needs_a_shifter()
        {
            BootToUI();
            // The wheel hint in the settings addendum is set before the wheel connects.
            GSProxy.playerState.GetSettingsAddenda().GetSettingsAddendum1Data().wheelHint = true;
            int wheel = UInput.ConnectJoystick( TX );
            PlayerLoop.RunFrames( 2 );
            Player0.AssociateDevice( InputSys.Global().GetRegisteredDevices().Single( d => d.IsWheel() ) );
            Assert.True( Player0.HasWheel() );

            // Axis 0 steers, axis 2 is the throttle and axis 3 the clutch.
            UInput.SetJoystickAxis( wheel, 0, -0.1f );
            UInput.SetJoystickAxis( wheel, 2, 0.2f );
            UInput.SetJoystickAxis( wheel, 3, -1f );
            PlayerLoop.RunFrames( 2 );
            // 900 degrees of wheel over 180 degrees of full lock, after the profile's 0.025 dead zone.
            Assert.Equal( -5f * ( 0.1f - 0.025f ) / 0.975f, analog( GameAnalogControlType.STEER ), 4 );
            // The throttle axis reads 0.4 of its travel; half travel is full throttle at 0.5 sensitivity.
            Assert.Equal( 0.4f / 0.8f, analog( GameAnalogControlType.THROTTLE ), 4 );
            // The clutch reads 0 while no shifter is set.
            Assert.Equal( 0f, analog( GameAnalogControlType.CLUTCH ) );

            // The settings are changed in place and picked up within one frame. The clutch reads 1
            // only with a shifter, the clutch on and a manual gearbox; switching to automatic
            // drops it back to 0.
            Data settings = GSProxy.playerState.GetSettingsData();
            settings.wheelShiftType = ShiftType.SHIFTER;
            settings.wheelClutchOn = true;
            settings.automaticTransmission = false;
            PlayerLoop.RunFrames( 1 );
            Assert.Equal( 1f, analog( GameAnalogControlType.CLUTCH ) );
            settings.automaticTransmission = true;
            PlayerLoop.RunFrames( 1 );
            Assert.Equal( 0f, analog( GameAnalogControlType.CLUTCH ) );
        }

        [Fact]
        public void Additive_device_merges_wheel_pad_and_keyboard()
        {
            BootToUI();
            int wheel = UInput.ConnectJoystick( TX );
            int pad = UInput.ConnectJoystick( "PAD1" );
            // With the profile added, the pad comes up named "My Pad".
            write_pad_profile( "PAD1" );
            InputManager.AddProfile( (UnityInputDeviceProfile)CustomDORNEMEXUnityInputDeviceProfileLoader.LoadDeviceProfileFromFile( pad_profile_path( "PAD1" ) ) );
            PlayerLoop.RunFrames( 2 );
            InputDevice wheel_device = InputManager.Devices.Single( d => d.IsWheel );
            InputDevice pad_device = InputManager.Devices.Single( d => d.Name == "My Pad" );
            InputDevice keyboard = InputManager.Devices.Single( d => d.IsKeyboard );

            var merged = new DORNEMEXAdditiveInputDevice();
            // The wheel is the primary device and the pad and keyboard the others; player 0 then
            // holds the merged device.
            merged.UpdateDeviceList( wheel_device, new[] { pad_device, keyboard } );
            Assert.True( Player0.HasAssociatedDevice( merged ) );

            UInput.SetJoystickAxis( pad, 0, 1f );
            UInput.KeyDown( KeyCode.LeftArrow );
            PlayerLoop.RunFrames( 2 );
            // The stick the pad moves is the pad's own control object. The d-pad value comes from
            // the keyboard's left arrow, and IsWheel follows the wheel.
            Assert.Same( pad_device.LeftStickX, merged.LeftStickX );
            Assert.Equal( 1f, merged.LeftStickX.Value );
            Assert.Equal( -1f, merged.DPadX.Value );
            Assert.True( merged.IsWheel );

            // The pad's A let go is still the pad's control on that frame, so its release is seen.
            UInput.SetJoystickButton( pad, 3, true );
            // The button is held two frames, then released one frame before the check.
            PlayerLoop.RunFrames( 2 );
            UInput.SetJoystickButton( pad, 3, false );
            PlayerLoop.RunFrames( 1 );
            Assert.Same( pad_device.GetControl( InputControlType.Action1 ), merged.GetControl( InputControlType.Action1 ) );

            // With no force feedback devices present, Vibrate sends the right motor value to the
            // wheel only, leaving the pad at 0.
            DirectInputFFImport.DevicesPresent = 0;
            merged.Vibrate( 0.3f, 0.6f );
            Assert.Equal( 0.6f, wheel_device.RightMotor );
            Assert.Equal( 0f, pad_device.RightMotor );

            // The device list is emptied, yet the hint alone keeps IsWheel true; Destroy then
            // unregisters the device.
            merged.UpdateDeviceList( InputDevice.Null, new InputDevice[0] );
            merged.SetIsWheelHint( true );
            Assert.True( merged.IsWheel );
            merged.Destroy();
            Assert.DoesNotContain( merged, InputSys.Global().GetRegisteredDevices() );
        }

        [Fact]
        public void Player0_reads_the_keyboard_a_pad_and_the_active_wheel_through_its_one_device()
        {
            write_pad_profile( "PAD1" );
            int pad = UInput.ConnectJoystick( "PAD1" );
            // The pad and the force feedback device count are set before boot, so startup sees
            // them.
            DirectInputFFImport.DevicesPresent = 1;
            BootToTitle();
            Press( KeyCode.Return );
            // Seven Downs from the first main menu item, then the pad's button 3, which the
            // profile maps to accept, open GAME SETTINGS. This shows the pad drives player 0's
            // menus.
            for ( int i = 0; i < 7; ++i ) { Press( KeyCode.DownArrow ); }
            Press( KeyCode.Joystick1Button3 );
            Assert.True( RunUntilScreen( "GAME SETTINGS" ) );

            // Ten frames of full stick bring the steer past 0.5.
            UInput.SetJoystickAxis( pad, 0, 1f );
            PlayerLoop.RunFrames( 10 );
            Assert.True( analog( GameAnalogControlType.STEER ) > 0.5f );

            int wheel = UInput.ConnectJoystick( TX );
            PlayerLoop.RunFrames( 2 );
            // Just after connecting, the wheel passes no force to device 0. Once its axis moves,
            // 0.7 reaches it.
            Player0.SetForceFeedback( 0.3f );
            Assert.Equal( 0f, DirectInputFFImport.GetForce( 0 ) );
            UInput.SetJoystickAxis( wheel, 0, 0.5f );
            PlayerLoop.RunFrames( 2 );
            Player0.SetForceFeedback( 0.7f );
            Assert.Equal( 0.7f, DirectInputFFImport.GetForce( 0 ) );

            // Split screen: the pad that player 1 has no longer reaches player 0.
            IMGIInputDevice pad_device = InputSys.Global().GetRegisteredDevices().Single( d => ( (InputDevice)d ).Name == "My Pad" );
            // Once player 1 holds the pad, its accept shows on player 1 and not on player 0.
            InputSys.Global().GetPlayerControls( 1 ).AssociateDevice( pad_device );
            UInput.SetJoystickButton( pad, 3, true );
            PlayerLoop.RunFrames( 3 );
            Assert.True( InputSys.Global().GetPlayerControls( 1 ).ButtonDown( GameDigitalControlType.UI_ACCEPT ) );
            Assert.False( Player0.ButtonDown( GameDigitalControlType.UI_ACCEPT ) );
        }

        /// <summary>
        /// Inside the per-test data folder, which Host deletes after each test.
        /// </summary>
        string pad_profile_path( string id ) { return Path.Combine( DataDir, "DeviceProfiles", id + ".txt" ); }

        void write_pad_profile( string id )
        {
            Directory.CreateDirectory( Path.GetDirectoryName( pad_profile_path( id ) ) );
            // The profile has a name, a device id, IsWheel, and control blocks each with a source
            // and an optional lower dead zone. Button3 maps to accept and Analog0 to steering.
            File.WriteAllText( pad_profile_path( id ), "Name: My Pad ; a pad\nDeviceId: " + id + "\nIsWheel: No\n"
                + "Control: Accept/Race Info (A)\n Source: Button3\nEnd Control\n"
                + "Control: Steering (Left stick)\n Source: Analog0\n LowerDeadZone: 0.05\nEnd Control\n" );
        }

        [Fact]
        public void Profile_files_are_loaded_at_start_and_an_unknown_joystick_gets_a_template()
        {
            // The profile is written before boot, so it is loaded at start; X999 has no profile.
            write_pad_profile( "PAD1" );
            BootToUI();
            int pad = UInput.ConnectJoystick( "PAD1" );
            UInput.ConnectJoystick( "X999" );
            PlayerLoop.RunFrames( 2 );

            IMGIInputDevice pad_device = InputSys.Global().GetRegisteredDevices().Single( d => ( (InputDevice)d ).Name == "My Pad" );
            Assert.False( pad_device.IsWheel() );
            UInput.SetJoystickButton( pad, 3, true );
            PlayerLoop.RunFrames( 2 );
            Assert.Same( pad_device, InputSys.Global().FindDevicePressingButton( ControllerDigitalControlType.SOUTH ) );

            // For the unknown id a template file is written, and loading that template gives null.
            string template = File.ReadAllText( pad_profile_path( "X999" ) );
            Assert.Contains( "DeviceId: X999", template );
            Assert.Contains( "IsWheel: No", template );
            Assert.Null( CustomDORNEMEXUnityInputDeviceProfileLoader.LoadDeviceProfileFromFile( pad_profile_path( "X999" ) ) );
            // The unknown joystick is not registered; only the keyboard, the pad and the additive
            // device are.
            Assert.Equal( new[] { "KeyboardAndMouse", "My Pad", "DORNEMEXAdditiveInputDevice" }, InputSys.Global().GetRegisteredDevices().Select( d => ( (InputDevice)d ).Name ) );

            // On a Turkish machine "DeviceId" still names the device ("I" lowers to a dotless "ı" there).
            var culture = System.Globalization.CultureInfo.CurrentCulture;
            // The culture is switched only around the load and put back before the assert.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo( "tr-TR" );
            var profile = (UnityInputDeviceProfile)CustomDORNEMEXUnityInputDeviceProfileLoader.LoadDeviceProfileFromFile( pad_profile_path( "PAD1" ) );
            System.Globalization.CultureInfo.CurrentCulture = culture;
            Assert.Equal( new[] { "PAD1" }, profile.JoystickNames );
        }

        [Fact]
        public void Profile_file_errors_an_unknown_source_throws()
        {
            string path = pad_profile_path( "BAD" );
            Directory.CreateDirectory( Path.GetDirectoryName( path ) );
            File.WriteAllText( path, "Name: Bad\nControl: Accept/Race Info (A)\n Source: Button42\nEnd Control\n" );
            // A source name the loader doesn't know makes the load throw KeyNotFoundException.
            Assert.Throws<KeyNotFoundException>( () => CustomDORNEMEXUnityInputDeviceProfileLoader.LoadDeviceProfileFromFile( path ) );
        }

        [Fact]
        public void Built_in_wheel_profile_makes_a_force_feedback_wheel_with_a_clutch()
        {
            BootToUI();
            int wheel = UInput.ConnectJoystick( TX );
            // The clutch axis is at 1, yet the clutch pedal reads 0.
            UInput.SetJoystickAxis( wheel, 3, 1f );
            PlayerLoop.RunFrames( 2 );
            // The keyboard is the only other device, so the single non-keyboard one is the wheel.
            InputDevice d = InputManager.Devices.Single( x => !x.IsKeyboard );
            Assert.True( d.IsWheel );
            Assert.True( d.HasForceFeedback );
            var state = new VirtualControllerState();
            ( (IMGIInputDevice)d ).GetState( ref state );
            Assert.Equal( 0f, state.GetAnalog( ControllerAnalogControlType.CLUTCH_PEDAL ) );
            Assert.Equal( 900f, ( (IMGIInputDevice)d ).GetWheelSteeringRange() );
        }

        [Fact]
        public void Force_feedback_is_acquired_released_on_focus_loss_and_reaches_the_device()
        {
            // The device count is set before boot so the wheel is acquired when it connects.
            DirectInputFFImport.DevicesPresent = 1;
            BootToUI();
            UInput.ConnectJoystick( TX );
            PlayerLoop.RunFrames( 2 );
            Assert.True( DirectInputFFImport.IsAcquired( 0 ) );

            Player0.AssociateDevice( InputSys.Global().GetRegisteredDevices().Single( d => d.IsWheel() ) );
            Player0.SetForceFeedback( 0.7f );
            Assert.Equal( 0.7f, DirectInputFFImport.GetForce( 0 ) );

            // Losing focus releases the device and regaining it acquires it again.
            MessageRelay.Instance.OnApplicationFocus( false );
            Assert.False( DirectInputFFImport.IsAcquired( 0 ) );
            MessageRelay.Instance.OnApplicationFocus( true );
            Assert.True( DirectInputFFImport.IsAcquired( 0 ) );
        }
    }
}
