// Stand-in for InControl's devices, as the project's fork of it: each device is one of the
// game's IMGIInputDevice. Compiled with the game's scripts (see src/Game.csproj).
using System;
using System.Linq;
using DORNEMEX.GameState;
using DORNEMEX.Input;
using DORNEMEX.Platform;

namespace InControl
{
	public class InputDevice : IMGIInputDevice
	{
		public static readonly InputDevice Null = new InputDevice( "None" );

		public string Name;
		readonly InputControl[] m_controls = new InputControl[Enum.GetValues( typeof( InputControlType ) ).Length];
		readonly OneAxisInputControl m_left_x = new OneAxisInputControl(), m_left_y = new OneAxisInputControl();
		readonly OneAxisInputControl m_right_x = new OneAxisInputControl(), m_right_y = new OneAxisInputControl();
		readonly OneAxisInputControl m_dpad_x = new OneAxisInputControl(), m_dpad_y = new OneAxisInputControl();
		readonly TwoAxisInputControl m_left = new TwoAxisInputControl(), m_right = new TwoAxisInputControl(), m_dpad = new TwoAxisInputControl();
		bool m_is_wheel_hint;
		internal bool m_attached;

		/// <summary>Where this device's forces go, for a device that has force feedback.</summary>
		public IForceFeedbackDevice ForceFeedbackDevice;

		public InputDevice( string name ) { Name = name; }

		public InputControl AddControl( InputControlType target, string handle )
		{
			return m_controls[(int)target] ?? ( m_controls[(int)target] = new InputControl( target, handle ) );
		}

		public bool HasControl( InputControlType t ) { return m_controls[(int)t] != null; }

		public virtual InputControl GetControl( InputControlType t ) { return m_controls[(int)t] ?? InputControl.Null; }

		public virtual bool IsAttached { get { return m_attached; } }
		public virtual bool IsKnown { get { return true; } }
		public virtual bool IsSupportedOnThisPlatform { get { return true; } }
		public virtual bool IsKeyboard { get { return false; } }
		public virtual bool IsWheel { get { return m_is_wheel_hint; } }
		public virtual bool HasForceFeedback { get { return false; } }
		public virtual bool HasPrimaryDevice { get { return true; } }

		public virtual OneAxisInputControl LeftStickX { get { return m_left_x; } }
		public virtual OneAxisInputControl LeftStickY { get { return m_left_y; } }
		public virtual TwoAxisInputControl LeftStick { get { return m_left; } }
		public virtual OneAxisInputControl RightStickX { get { return m_right_x; } }
		public virtual OneAxisInputControl RightStickY { get { return m_right_y; } }
		public virtual TwoAxisInputControl RightStick { get { return m_right; } }
		public virtual OneAxisInputControl DPadX { get { return m_dpad_x; } }
		public virtual OneAxisInputControl DPadY { get { return m_dpad_y; } }
		public virtual TwoAxisInputControl DPad { get { return m_dpad; } }
		public virtual InputControl Command { get { return GetControl( InputControlType.Command ); } }

		public virtual InputControl AnyButton
		{
			get { return m_controls.FirstOrDefault( c => c != null && c.IsButton && c.IsPressed ) ?? InputControl.Null; }
		}

		public virtual void SetIsWheelHint( bool is_wheel ) { m_is_wheel_hint = is_wheel; }

		public virtual void SetConstantForceFeedback( float force )
		{
			if ( ForceFeedbackDevice != null ) { ForceFeedbackDevice.SetForce( force ); }
		}

		/// <summary>The motors are a device of their own; the stand-in keeps the last speeds.</summary>
		public virtual void Vibrate( float left_motor, float right_motor )
		{
			LeftMotor = left_motor;
			RightMotor = right_motor;
		}

		public float LeftMotor { get; private set; }
		public float RightMotor { get; private set; }

		public virtual void Destroy() { }

		public virtual void Reset() { m_is_wheel_hint = false; }

		/// <summary>Reads the sources into the controls, then derives the sticks and d-pad.</summary>
		internal virtual void Update()
		{
			foreach ( InputControl c in m_controls ) { c?.Commit(); }
			// Each axis is taken straight from the direction controls with no dead zone or
			// sensitivity, unlike InControl, which runs its sticks through the dead zones of their
			// direction controls.
			m_left_x.Set( value( InputControlType.LeftStickRight ) - value( InputControlType.LeftStickLeft ) );
			m_left_y.Set( value( InputControlType.LeftStickUp ) - value( InputControlType.LeftStickDown ) );
			m_right_x.Set( value( InputControlType.RightStickRight ) - value( InputControlType.RightStickLeft ) );
			m_right_y.Set( value( InputControlType.RightStickUp ) - value( InputControlType.RightStickDown ) );
			m_dpad_x.Set( value( InputControlType.DPadRight ) - value( InputControlType.DPadLeft ) );
			m_dpad_y.Set( value( InputControlType.DPadUp ) - value( InputControlType.DPadDown ) );
			m_left.Set( m_left_x.Value, m_left_y.Value );
			m_right.Set( m_right_x.Value, m_right_y.Value );
			m_dpad.Set( m_dpad_x.Value, m_dpad_y.Value );
		}

		float value( InputControlType t ) { return Math.Abs( GetControl( t ).Value ); }

		bool pressed( InputControlType t ) { return GetControl( t ).IsPressed; }

		#region IMGIInputDevice
		void IMGIInputDevice.GetState( ref VirtualControllerState s )
		{
			s.SetButton( ControllerDigitalControlType.SOUTH, pressed( InputControlType.Action1 ) );
			s.SetButton( ControllerDigitalControlType.EAST, pressed( InputControlType.Action2 ) );
			s.SetButton( ControllerDigitalControlType.WEST, pressed( InputControlType.Action3 ) );
			s.SetButton( ControllerDigitalControlType.NORTH, pressed( InputControlType.Action4 ) );
			s.SetButton( ControllerDigitalControlType.DPAD_UP, pressed( InputControlType.DPadUp ) );
			s.SetButton( ControllerDigitalControlType.DPAD_DOWN, pressed( InputControlType.DPadDown ) );
			s.SetButton( ControllerDigitalControlType.DPAD_LEFT, pressed( InputControlType.DPadLeft ) );
			s.SetButton( ControllerDigitalControlType.DPAD_RIGHT, pressed( InputControlType.DPadRight ) );
			s.SetButton( ControllerDigitalControlType.L_BUMPER, pressed( InputControlType.LeftBumper ) );
			s.SetButton( ControllerDigitalControlType.R_BUMPER, pressed( InputControlType.RightBumper ) );
			s.SetButton( ControllerDigitalControlType.START, pressed( InputControlType.Start ) );
			s.SetButton( ControllerDigitalControlType.SELECT, pressed( InputControlType.Back ) );
			s.SetButton( ControllerDigitalControlType.SHIFT_1, pressed( InputControlType.Button14 ) );
			s.SetButton( ControllerDigitalControlType.SHIFT_2, pressed( InputControlType.Button15 ) );
			s.SetButton( ControllerDigitalControlType.SHIFT_3, pressed( InputControlType.Button16 ) );
			s.SetButton( ControllerDigitalControlType.SHIFT_4, pressed( InputControlType.Button17 ) );
			s.SetButton( ControllerDigitalControlType.SHIFT_5, pressed( InputControlType.Button18 ) );
			s.SetButton( ControllerDigitalControlType.SHIFT_R, pressed( InputControlType.Button19 ) );
			s.SetAnalog( ControllerAnalogControlType.L_STICK_X, LeftStickX.Value );
			s.SetAnalog( ControllerAnalogControlType.L_STICK_Y, LeftStickY.Value );
			s.SetAnalog( ControllerAnalogControlType.R_STICK_X, RightStickX.Value );
			s.SetAnalog( ControllerAnalogControlType.R_STICK_Y, RightStickY.Value );
			s.SetAnalog( ControllerAnalogControlType.L_TRIGGER, GetControl( InputControlType.LeftTrigger ).Value );
			s.SetAnalog( ControllerAnalogControlType.R_TRIGGER, GetControl( InputControlType.RightTrigger ).Value );
			s.SetAnalog( ControllerAnalogControlType.CLUTCH_PEDAL, GetControl( InputControlType.Analog10 ).Value );
		}

		bool IMGIInputDevice.IsPrimaryDevice() { return HasPrimaryDevice; }

		bool IMGIInputDevice.IsWheel() { return IsWheel; }

		/// <summary>A wheel turns as far as the player set it up to (the wheel setup screen).</summary>
		float IMGIInputDevice.GetWheelSteeringRange() { return IsWheel ? GSProxy.playerState.GetSettingsData().steeringRange : 0f; }

		/// <summary>The keyboard, and a device made of others, stay with their player; a joystick does not.</summary>
		bool IMGIInputDevice.DoesPersistAssociation() { return !( this is UnityInputDevice u ) || u.JoystickId == 0; }

		void IMGIInputDevice.SetForceFeedback( float force ) { SetConstantForceFeedback( force ); }

		void IMGIInputDevice.SetRumble( float rumble1, float rumble2 ) { Vibrate( rumble1, rumble2 ); }

		/// <summary>None of these devices shows speed or revs.</summary>
		void IMGIInputDevice.NotifySpeedAndRPM( int speed, float rpm ) { }
		#endregion
	}

	/// <summary>A keyboard or joystick read through a profile's mappings.</summary>
	public class UnityInputDevice : InputDevice
	{
		public readonly UnityInputDeviceProfile Profile;
		public readonly int JoystickId;
		public readonly string JoystickName;

		public UnityInputDevice( UnityInputDeviceProfile profile, int joystick_id = 0, string joystick_name = "" ) : base( profile.Name )
		{
			Profile = profile;
			JoystickId = joystick_id;
			JoystickName = joystick_name;
			// Controls get only the mapping's handle; InControl's device also copies the profile's
			// Sensitivity and dead zones onto each analog control, while this stub never reads
			// those profile fields.
			foreach ( InputControlMapping m in profile.AnalogMappings.Concat( profile.ButtonMappings ) ) { AddControl( m.Target, m.Handle ); }
		}

		public override bool IsKnown { get { return Profile.IsKnown; } }
		public override bool IsSupportedOnThisPlatform { get { return Profile.IsSupportedOnThisPlatform; } }
		public override bool IsKeyboard { get { return Profile.IsKeyboard; } }
		public override bool IsWheel { get { return Profile.IsWheel || base.IsWheel; } }
		public override bool HasForceFeedback { get { return Profile.HasForceFeedback; } }
		public override bool HasPrimaryDevice { get { return !Profile.IsAddOnDevice; } }

		internal override void Update()
		{
			foreach ( InputControlMapping m in Profile.ButtonMappings )
			{
				GetControl( m.Target ).UpdateWithValue( m.Source.GetValue( this ) != 0f ? 1f : 0f );
			}
			foreach ( InputControlMapping m in Profile.AnalogMappings )
			{
				GetControl( m.Target ).UpdateWithValue( m.MapValue( m.Source.GetValue( this ) ) );
			}
			base.Update();
		}
	}
}
