/*
 * Builds an input profile that lets a keyboard stand in for a gamepad by mapping keys onto
 * controller controls. The constructor fills two tables of InputControlMapping entries:
 * ButtonMappings for digital controls and AnalogMappings for D-pad, left-stick and trigger values.
 * Every mapping gets its source from the Key helper, which wraps a KeyCode in a
 * UnityKeyCodeSource. Two property overrides report the profile as a keyboard and tie its add-on
 * status to the current platform.
 */
using UnityEngine;

namespace InControl
{
    /// <summary>
    /// A concrete profile: all of its configuration is fixed in the constructor, so each instance
    /// carries the same tables and there is no per-instance state to keep in sync.
    /// </summary>
    public class KeyboardAndMouseProfile : UnityInputDeviceProfile
    {
        /// <summary>
        /// Sets the descriptive fields and both mapping tables in one pass. The arrays are rebuilt
        /// on each construction, so profiles never share mapping objects.
        /// </summary>
        public KeyboardAndMouseProfile()
        {
            Name = "KeyboardAndMouse";
            Meta = "A keyboard and mouse combination profile";

            // Plain strings. Both the specific Windows releases and a generic "Windows" entry are
            // listed, which covers version-specific names as well as the bare one.
            SupportedPlatforms = new[]
            {
                "Windows 7",
                "Windows 8",
                "Windows"
            };

            // A sensitivity of 1, a lower dead zone of 0 and an upper dead zone of 1 leave the
            // full 0..1 span of a key value in place, with nothing trimmed at either end in the
            // usual sense of these settings.
            Sensitivity = 1.0f;
            LowerDeadZone = 0.0f;
            UpperDeadZone = 1.0f;

            // Several entries share one Handle and Target but read different keys. Accept, Cancel,
            // Alt1, Alt2, both bumpers and Pause each have three keys (main block, letter or
            // bracket, and keypad). The four arrows have one key each, for 25 entries in all. For
            // example, Return, KeypadEnter and A all drive Action1. Removing an entry drops only
            // that key, not the control.
            ButtonMappings = new[]
            {
                new InputControlMapping
                {
                    // Handle is only a display label. Entries that share a Target repeat the same
                    // label so the alternative keys show up as one control.
                    Handle = "Accept",
                    Target = InputControlType.Action1,
                    Source = Key(KeyCode.Return)
                },
                new InputControlMapping
                {
                    Handle = "Accept",
                    Target = InputControlType.Action1,
                    Source = Key(KeyCode.KeypadEnter)
                },
                new InputControlMapping
                {
                    Handle = "Accept",
                    Target = InputControlType.Action1,
                    Source = Key(KeyCode.A)
                },
                new InputControlMapping
                {
                    Handle = "Cancel",
                    Target = InputControlType.Action2,
                    Source = Key(KeyCode.Escape)
                },
                new InputControlMapping
                {
                    Handle = "Cancel",
                    Target = InputControlType.Action2,
                    Source = Key(KeyCode.B)
                },
                new InputControlMapping
                {
                    Handle = "Cancel",
                    Target = InputControlType.Action2,
                    Source = Key(KeyCode.KeypadPlus)
                },
                new InputControlMapping
                {
                    Handle = "Alt1",
                    Target = InputControlType.Action3,
                    Source = Key(KeyCode.Space)
                },
                new InputControlMapping
                {
                    Handle = "Alt1",
                    Target = InputControlType.Action3,
                    Source = Key(KeyCode.X)
                },
                new InputControlMapping
                {
                    Handle = "Alt1",
                    Target = InputControlType.Action3,
                    Source = Key(KeyCode.KeypadDivide)
                },
                new InputControlMapping
                {
                    Handle = "Alt2",
                    Target = InputControlType.Action4,
                    Source = Key(KeyCode.Tab)
                },
                new InputControlMapping
                {
                    Handle = "Alt2",
                    Target = InputControlType.Action4,
                    Source = Key(KeyCode.Y)
                },
                new InputControlMapping
                {
                    Handle = "Alt2",
                    Target = InputControlType.Action4,
                    Source = Key(KeyCode.KeypadMultiply)
                },
                new InputControlMapping
                {
                    Handle = "Left Bumper",
                    Target = InputControlType.LeftBumper,
                    Source = Key(KeyCode.PageUp)
                },
                new InputControlMapping
                {
                    Handle = "Left Bumper",
                    Target = InputControlType.LeftBumper,
                    Source = Key(KeyCode.LeftBracket)
                },
                new InputControlMapping
                {
                    Handle = "Left Bumper",
                    Target = InputControlType.LeftBumper,
                    Source = Key(KeyCode.Keypad7)
                },
                new InputControlMapping
                {
                    Handle = "Right Bumper",
                    Target = InputControlType.RightBumper,
                    Source = Key(KeyCode.PageDown)
                },
                new InputControlMapping
                {
                    Handle = "Right Bumper",
                    Target = InputControlType.RightBumper,
                    Source = Key(KeyCode.RightBracket)
                },
                new InputControlMapping
                {
                    Handle = "Right Bumper",
                    Target = InputControlType.RightBumper,
                    Source = Key(KeyCode.Keypad9)
                },

                new InputControlMapping
                {
                    Handle = "Left",
                    Target = InputControlType.DPadLeft,
                    Source = Key(KeyCode.LeftArrow)
                },
                new InputControlMapping
                {
                    Handle = "Right",
                    Target = InputControlType.DPadRight,
                    Source = Key(KeyCode.RightArrow)
                },
                new InputControlMapping
                {
                    Handle = "Down",
                    Target = InputControlType.DPadDown,
                    Source = Key(KeyCode.DownArrow)
                },
                new InputControlMapping
                {
                    Handle = "Up",
                    Target = InputControlType.DPadUp,
                    Source = Key(KeyCode.UpArrow)
                },
                new InputControlMapping()
                {
                    Handle = "Pause",
                    Target = InputControlType.Start,
                    Source = Key(KeyCode.Pause)
                },
                new InputControlMapping()
                {
                    Handle = "Pause",
                    Target = InputControlType.Start,
                    Source = Key(KeyCode.KeypadMinus)
                },
                new InputControlMapping()
                {
                    Handle = "Pause",
                    Target = InputControlType.Start,
                    Source = Key(KeyCode.F1)
                }
            };
            // Arrows and keypad 8/4/6/2 appear here as well as in ButtonMappings, so the D-pad
            // targets get both a button mapping and an analog mapping from the same keys. Only
            // left and right also feed the left stick; there are no stick up/down entries. Both
            // ranges are ZeroToOne, so a key's 0 or 1 passes straight through, and a pressed key
            // yields 1 on the target.
            AnalogMappings = new[]
            {
                // dpad analog
            	new InputControlMapping
            	{
					// These analog labels use "DPad Left" and similar names, while the button
					// table uses "Left". Code that looks controls up by Handle sees two different
					// names for the same target.
					Handle = "DPad Left",
					Target = InputControlType.DPadLeft,
					Source = Key( KeyCode.LeftArrow ),
                    SourceRange = InputRange.ZeroToOne,
                    TargetRange = InputRange.ZeroToOne
            	},
            	new InputControlMapping
            	{
					Handle = "DPad Right",
					Target = InputControlType.DPadRight,
					Source = Key( KeyCode.RightArrow ),
                    SourceRange = InputRange.ZeroToOne,
                    TargetRange = InputRange.ZeroToOne
            	},     	
            	new InputControlMapping
            	{
					Handle = "DPad Up",
					Target = InputControlType.DPadUp,
					Source = Key( KeyCode.UpArrow ),
                    SourceRange = InputRange.ZeroToOne,
                    TargetRange = InputRange.ZeroToOne
            	},
            	new InputControlMapping
            	{
					Handle = "DPad Down",
					Target = InputControlType.DPadDown,
					Source = Key( KeyCode.DownArrow ),
                    SourceRange = InputRange.ZeroToOne,
                    TargetRange = InputRange.ZeroToOne
            	},
				new InputControlMapping
				{
					Handle = "DPad Left",
					Target = InputControlType.DPadLeft,
					Source = Key( KeyCode.Keypad4 ),
					SourceRange = InputRange.ZeroToOne,
					TargetRange = InputRange.ZeroToOne
				},
				new InputControlMapping
				{
					Handle = "DPad Right",
					Target = InputControlType.DPadRight,
					Source = Key( KeyCode.Keypad6 ),
					SourceRange = InputRange.ZeroToOne,
					TargetRange = InputRange.ZeroToOne
				},
				new InputControlMapping
				{
					Handle = "DPad Up",
					Target = InputControlType.DPadUp,
					Source = Key( KeyCode.Keypad8 ),
					SourceRange = InputRange.ZeroToOne,
					TargetRange = InputRange.ZeroToOne
				},
				new InputControlMapping
				{
					Handle = "DPad Down",
					Target = InputControlType.DPadDown,
					Source = Key( KeyCode.Keypad2 ),
					SourceRange = InputRange.ZeroToOne,
					TargetRange = InputRange.ZeroToOne
				},

                // left stick analog
				new InputControlMapping
				{
                	Handle = "DPad Analog Left",
					Target = InputControlType.LeftStickLeft,
					Source = Key( KeyCode.LeftArrow ),
                    SourceRange = InputRange.ZeroToOne,
                    TargetRange = InputRange.ZeroToOne
				},
				new InputControlMapping
				{
					Handle = "DPad Analog Right",
					Target = InputControlType.LeftStickRight,
					Source = Key( KeyCode.RightArrow ),
                    SourceRange = InputRange.ZeroToOne,
                    TargetRange = InputRange.ZeroToOne
				},
				new InputControlMapping
				{
					Handle = "DPad Analog Left",
					Target = InputControlType.LeftStickLeft,
					Source = Key( KeyCode.Keypad4 ),
					SourceRange = InputRange.ZeroToOne,
					TargetRange = InputRange.ZeroToOne
				},
				new InputControlMapping
				{
					Handle = "DPad Analog Right",
					Target = InputControlType.LeftStickRight,
					Source = Key( KeyCode.Keypad6 ),
					SourceRange = InputRange.ZeroToOne,
					TargetRange = InputRange.ZeroToOne
				},

                // triggers
                new InputControlMapping
                {
                    Handle = "Left Ctrl",
                    Target = InputControlType.RightTrigger,
                    Source = Key( KeyCode.LeftControl ),
                    SourceRange = InputRange.ZeroToOne,
                    TargetRange = InputRange.ZeroToOne
                },
            	new InputControlMapping
            	{
					Handle = "Right Ctrl",
					Target = InputControlType.RightTrigger,
					Source = Key( KeyCode.RightControl ),
                    SourceRange = InputRange.ZeroToOne,
                    TargetRange = InputRange.ZeroToOne
            	},

                new InputControlMapping
                {
                    Handle = "Left Alt",
                    Target = InputControlType.LeftTrigger,
                    Source = Key( KeyCode.LeftAlt ),
                    SourceRange = InputRange.ZeroToOne,
                    TargetRange = InputRange.ZeroToOne
                },
            	new InputControlMapping
            	{
            		Handle = "Right Alt",
            		Target = InputControlType.LeftTrigger,
            		Source = Key( KeyCode.RightAlt ),
                    SourceRange = InputRange.ZeroToOne,
                    TargetRange = InputRange.ZeroToOne
            	}
            };
        }


        /// <summary>
        /// Wraps the key in a new UnityKeyCodeSource on each call, so every mapping above holds its
        /// own source instance, even where two mappings read the same key.
        /// </summary>
        public UnityKeyCodeSource Key( KeyCode key )
        {
            return new UnityKeyCodeSource( key );
        }

        /// <summary>
        /// Returns true unconditionally, on every platform, unlike IsAddOnDevice below.
        /// </summary>
        public override bool IsKeyboard
        {
            get { return true; }
        }

        /// <summary>
        /// Computed on each read rather than stored. It is true exactly when the platform proxy's
        /// platform type reports isPC as false, so the keyboard counts as an add-on everywhere
        /// except on PC.
        /// </summary>
        public override bool IsAddOnDevice
        {
            get { return !DORNEMEX.PlatformProxy.platformFeatures.GetPlatformType().isPC; }
        }

    }
}
