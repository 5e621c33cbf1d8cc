/*
 * Maps a Thrustmaster TX wheel in Xbox mode, read through Unity's joystick input on Windows, onto
 * InControl's standard controls. The constructor fills in the profile once. It sets the name and
 * the platform and joystick-name filters, then builds button and analog tables that send numbered
 * Unity buttons and axes to InputControlType targets. The analog table matches the TMX profile,
 * clutch included, but several button indices differ. The two overrides report a force-feedback
 * wheel.
 */
using InControl;


namespace InControl
{
	// @class
	//   Includes native support for Thrustmaster TX
	// 
	[AutoDiscover]
	public class ThrustmasterTXProfile : UnityInputDeviceProfile
	{
		public ThrustmasterTXProfile ()
		{
			Name = "Thrustmaster TX";
			Meta = "Joystick1";

			SupportedPlatforms = new string[]
			{
				"Windows 7",
				"Windows 8",
				"Windows"
			};

			// Only this one joystick name string selects the profile.
			JoystickNames = new string[]
			{
				// Mode: XBox
				"B669"
			};

			// A zero-to-one profile dead zone leaves values unclipped except where a mapping sets
			// its own.
			LowerDeadZone = 0f;
			UpperDeadZone = 1f;

			// The action buttons use the same indices as the TMX profile, 4, 8, 2 and 9. Back,
			// Start, the stick buttons and System move to 3, 5, 6, 7 and 10. Indices 11 and up are
			// not mapped.
			ButtonMappings = new InputControlMapping[]
			{
				new InputControlMapping
				{
					Handle = "A",
					Target = InputControlType.Action1,
					Source = Button4
				},
				new InputControlMapping
				{
					Handle = "B",
					Target = InputControlType.Action2,
					Source = Button8
				},
				new InputControlMapping
				{
					Handle = "C",
					Target = InputControlType.Action3,
					Source = Button2
				},
				new InputControlMapping
				{
					Handle = "D",
					Target = InputControlType.Action4,
					Source = Button9
				},
				new InputControlMapping
				{
					Handle = "Left Bumper",
					Target = InputControlType.LeftBumper,
					Source = Button0
				},
				new InputControlMapping
				{
					Handle = "Right Bumper",
					Target = InputControlType.RightBumper,
					Source = Button1
				},
				new InputControlMapping
				{
					Handle = "Back",
					Target = InputControlType.Back,
					Source = Button3
				},
				new InputControlMapping
				{
					Handle = "Start",
					Target = InputControlType.Start,
					Source = Button5
				},
				new InputControlMapping
				{
					Handle = "Left Stick Button",
					Target = InputControlType.LeftStickButton,
					Source = Button6
				},
				new InputControlMapping
				{
					Handle = "Right Stick Button",
					Target = InputControlType.RightStickButton,
					Source = Button7
				},
				new InputControlMapping
				{
					Handle = "System",
					Target = InputControlType.System,
					Source = Button10
				}
			};

			// Throttle, brake and clutch map -1..1 onto a reversed 0..1 output: axis 1 gives 0, 0
			// gives 0.5 and -1 gives 1. The clutch lands on the generic Analog10 control. For the
			// D-pad, Analog4 is horizontal and Analog5 is vertical, with positive Analog5 meaning
			// Up.
			AnalogMappings = new InputControlMapping[]
			{
				new InputControlMapping
				{
					// Steering splits Analog0 at zero into two 0..1 halves: -0.5 gives
					// LeftStickLeft 0.5 and LeftStickRight 0. Half-axis values under the 0.025
					// lower dead zone read as zero.
					Handle = "Left Stick Left",
					Target = InputControlType.LeftStickLeft,
					Source = Analog0,
					SourceRange = InputRange.ZeroToMinusOne,
					TargetRange = InputRange.ZeroToOne,
					LowerDeadZone = 0.025f
				},
				new InputControlMapping
				{
					Handle = "Left Stick Right",
					Target = InputControlType.LeftStickRight,
					Source = Analog0,
					SourceRange = InputRange.ZeroToOne,
					TargetRange = InputRange.ZeroToOne,
					LowerDeadZone = 0.025f
				},
				new InputControlMapping
				{
					Handle = "DPad Left",
					Target = InputControlType.DPadLeft,
					Source = Analog4,
					SourceRange = InputRange.ZeroToMinusOne,
					TargetRange = InputRange.ZeroToOne
				},
				new InputControlMapping
				{
					Handle = "DPad Right",
					Target = InputControlType.DPadRight,
					Source = Analog4,
					SourceRange = InputRange.ZeroToOne,
					TargetRange = InputRange.ZeroToOne
				},
				new InputControlMapping
				{
					Handle = "DPad Up",
					Target = InputControlType.DPadUp,
					Source = Analog5,
					SourceRange = InputRange.ZeroToOne,
					TargetRange = InputRange.ZeroToOne
				},
				new InputControlMapping
				{
					Handle = "DPad Down",
					Target = InputControlType.DPadDown,
					Source = Analog5,
					SourceRange = InputRange.ZeroToMinusOne,
					TargetRange = InputRange.ZeroToOne
				},
				new InputControlMapping
				{
					Handle = "Throttle",
					Target = InputControlType.RightTrigger,
					Source = Analog2,
					SourceRange = InputRange.MinusOneToOne,
					TargetRange = InputRange.OneToZero
				},
				new InputControlMapping
				{
					Handle = "Brake",
					Target = InputControlType.LeftTrigger,
					Source = Analog1,
					SourceRange = InputRange.MinusOneToOne,
					TargetRange = InputRange.OneToZero
				},
				new InputControlMapping
				{
					Handle = "Clutch",
					Target = InputControlType.Analog10,
					Source = Analog3,
					SourceRange = InputRange.MinusOneToOne,
					TargetRange = InputRange.OneToZero
				}
			};
		}


		/// <summary>
		/// This is a constant true for every device this profile matches.
		/// </summary>
		public override bool IsWheel
		{
			get
			{
				return true;
			}
		}


		/// <summary>
		/// This is a constant too and is not read from the device.
		/// </summary>
		public override bool HasForceFeedback
		{
			get
			{
				return true;
			}
		}
	}
}
