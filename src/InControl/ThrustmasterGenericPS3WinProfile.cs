/*
 * Maps a Thrustmaster wheel running in PS3 mode, as Unity's joystick input sees it on Windows,
 * onto InControl's standard controls. The constructor sets every profile value once. It sets a
 * display name and the platform and joystick-name filters, then builds button and analog tables
 * that send numbered Unity buttons and axes to InputControlType targets. The two property
 * overrides report the device as a force-feedback wheel.
 */
using InControl;


namespace InControl
{
	// @class
	//   Includes native support for Thrustmaster T150RS/T300RS
	// 
	[AutoDiscover]
	public class ThrustmasterGenericPS3WinProfile : UnityInputDeviceProfile
	{
		public ThrustmasterGenericPS3WinProfile()
		{
			Name = "Thrustmaster T150/T300RS";
			Meta = "Joystick1";

			SupportedPlatforms = new string[]
			{
				"Windows 7",
				"Windows 8",
				"Windows"
			};

			// The device is matched to this profile by the joystick name strings listed here, and
			// both entries share all the mappings below.
			JoystickNames = new string[]
			{
				// Mode: PS3
				"B677",
				"B66E"
			};

			// Setting the profile dead zone to the full 0..1 span leaves raw values unclipped,
			// except where a mapping sets its own, as the steering mappings do.
			LowerDeadZone = 0f;
			UpperDeadZone = 1f;

			// Button indices follow the wheel's PS3-mode numbering, so the face buttons sit on
			// Button2 to Button5 in reverse order. Indices 8 and 9 are not mapped.
			ButtonMappings = new InputControlMapping[]
			{
				new InputControlMapping
				{
					Handle = "Cross",
					Target = InputControlType.Action1,
					Source = Button5
				},
				new InputControlMapping
				{
					Handle = "Circle",
					Target = InputControlType.Action2,
					Source = Button4
				},
				new InputControlMapping
				{
					Handle = "Square",
					Target = InputControlType.Action3,
					Source = Button3
				},
				new InputControlMapping
				{
					Handle = "Triangle",
					Target = InputControlType.Action4,
					Source = Button2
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
					Handle = "Share",
					Target = InputControlType.Back,
					Source = Button6
				},
				new InputControlMapping
				{
					Handle = "Options",
					Target = InputControlType.Start,
					Source = Button7
				},
				new InputControlMapping
				{
					Handle = "Left Stick Button",
					Target = InputControlType.LeftStickButton,
					Source = Button10
				},
				new InputControlMapping
				{
					Handle = "Right Stick Button",
					Target = InputControlType.RightStickButton,
					Source = Button11
				},
				new InputControlMapping
				{
					Handle = "System",
					Target = InputControlType.System,
					Source = Button12
				}
			};

			// Throttle and brake map a full -1..1 axis onto a reversed 0..1 trigger, so axis 1
			// gives 0, axis 0 gives 0.5 and axis -1 gives 1. The D-pad arrives as two axes:
			// Analog4 is horizontal and Analog5 is vertical, with positive Analog5 meaning Up.
			AnalogMappings = new InputControlMapping[]
			{
				new InputControlMapping
				{
					// Steering splits Analog0 in two halves: the negative half drives
					// LeftStickLeft and the positive half drives LeftStickRight, each rescaled to
					// 0..1. A reading of -0.5 gives LeftStickLeft 0.5 and LeftStickRight 0. The
					// 0.025 lower dead zone turns half-axis values under that size to zero.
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
				}
			};
		}


		/// <summary>
		/// This is a constant true for every matched device, whichever listed name it reported.
		/// </summary>
		public override bool IsWheel
		{
			get
			{
				return true;
			}
		}


		/// <summary>
		/// Like IsWheel, this is a constant and is not checked against the device itself.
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
