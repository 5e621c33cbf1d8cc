// Stand-in for InControl's core (the input library), as the project's fork of it: controls,
// ranges, mappings and sources. Compiled with the game's scripts (see src/Game.csproj).
using System;
using UnityEngine;

namespace InControl
{
	public enum InputControlType
	{
		None,
		LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight, LeftStickButton,
		RightStickUp, RightStickDown, RightStickLeft, RightStickRight, RightStickButton,
		DPadUp, DPadDown, DPadLeft, DPadRight,
		LeftTrigger, RightTrigger, LeftBumper, RightBumper,
		Action1, Action2, Action3, Action4,
		Back, Start, System, Command,
		Button0, Button1, Button2, Button3, Button4, Button5, Button6, Button7, Button8, Button9,
		Button10, Button11, Button12, Button13, Button14, Button15, Button16, Button17, Button18, Button19,
		Analog0, Analog1, Analog2, Analog3, Analog4, Analog5, Analog6, Analog7, Analog8, Analog9,
		Analog10, Analog11, Analog12, Analog13, Analog14, Analog15, Analog16, Analog17, Analog18, Analog19,
	}

	/// <summary>One axis: its value this update and the last.</summary>
	public class OneAxisInputControl
	{
		public float Value { get; private set; }
		public float LastValue { get; private set; }
		float m_next;

		public bool IsPressed { get { return Value != 0f; } }
		public bool WasPressed { get { return IsPressed && LastValue == 0f; } }
		public bool HasChanged { get { return Value != LastValue; } }

		/// <summary>Within one update the value furthest from rest wins.</summary>
		internal void UpdateWithValue( float value )
		{
			if ( Math.Abs( value ) > Math.Abs( m_next ) ) { m_next = value; }
		}

		internal void Commit()
		{
			LastValue = Value;
			Value = m_next;
			m_next = 0f;
		}

		internal void Set( float value ) { LastValue = Value; Value = value; }

		public static implicit operator bool( OneAxisInputControl c ) { return c != null && c.IsPressed; }
	}

	public class InputControl : OneAxisInputControl
	{
		public static readonly InputControl Null = new InputControl( InputControlType.None, "None" );

		public readonly InputControlType Target;
		public readonly string Handle;

		public InputControl( InputControlType target, string handle )
		{
			Target = target;
			Handle = handle;
		}

		public bool IsButton
		{
			get { return ( Target >= InputControlType.Action1 && Target <= InputControlType.Command ) || ( Target >= InputControlType.Button0 && Target <= InputControlType.Button19 )
				|| Target == InputControlType.LeftBumper || Target == InputControlType.RightBumper || Target == InputControlType.LeftStickButton || Target == InputControlType.RightStickButton; }
		}
	}

	/// <summary>Two axes made from four directions, such as a stick or a d-pad.</summary>
	public class TwoAxisInputControl
	{
		public readonly OneAxisInputControl X = new OneAxisInputControl();
		public readonly OneAxisInputControl Y = new OneAxisInputControl();

		public bool IsPressed { get { return X.IsPressed || Y.IsPressed; } }
		public bool HasChanged { get { return X.HasChanged || Y.HasChanged; } }

		/// <summary>
		/// Sets both axes as they come, with no dead zone; InControl's two-axis control applies its
		/// own dead zone to the pair before storing it.
		/// </summary>
		internal void Set( float x, float y ) { X.Set( x ); Y.Set( y ); }
	}

	public enum InputRangeType
	{
		None,
		MinusOneToOne,
		OneToMinusOne,
		ZeroToOne,
		ZeroToMinusOne,
		OneToZero,
		MinusOneToZero,
	}

	/// <summary>A span of values, from Value0 (rest) to Value1.</summary>
	public struct InputRange
	{
		public static readonly InputRange None = new InputRange( InputRangeType.None );
		public static readonly InputRange MinusOneToOne = new InputRange( InputRangeType.MinusOneToOne );
		public static readonly InputRange OneToMinusOne = new InputRange( InputRangeType.OneToMinusOne );
		public static readonly InputRange ZeroToOne = new InputRange( InputRangeType.ZeroToOne );
		public static readonly InputRange ZeroToMinusOne = new InputRange( InputRangeType.ZeroToMinusOne );
		public static readonly InputRange OneToZero = new InputRange( InputRangeType.OneToZero );
		public static readonly InputRange MinusOneToZero = new InputRange( InputRangeType.MinusOneToZero );

		public readonly InputRangeType Type;
		public readonly float Value0;
		public readonly float Value1;

		public InputRange( InputRangeType type )
		{
			Type = type;
			switch ( type )
			{
				case InputRangeType.MinusOneToOne: Value0 = -1f; Value1 = 1f; break;
				case InputRangeType.OneToMinusOne: Value0 = 1f; Value1 = -1f; break;
				case InputRangeType.ZeroToOne: Value0 = 0f; Value1 = 1f; break;
				case InputRangeType.ZeroToMinusOne: Value0 = 0f; Value1 = -1f; break;
				case InputRangeType.OneToZero: Value0 = 1f; Value1 = 0f; break;
				case InputRangeType.MinusOneToZero: Value0 = -1f; Value1 = 0f; break;
				default: Value0 = 0f; Value1 = 0f; break;
			}
		}

		public bool Includes( float value )
		{
			return value >= Math.Min( Value0, Value1 ) && value <= Math.Max( Value0, Value1 );
		}
	}

	/// <summary>Where a control's value comes from.</summary>
	public interface InputControlSource
	{
		float GetValue( InputDevice device );
	}

	public class UnityKeyCodeSource : InputControlSource
	{
		readonly KeyCode m_key;
		/// <summary>
		/// Reads a single key, whereas InControl's key-code source takes a list of keys and counts
		/// as pressed when any of them is held.
		/// </summary>
		public UnityKeyCodeSource( KeyCode key ) { m_key = key; }
		public float GetValue( InputDevice device ) { return UnityEngine.Input.GetKey( m_key ) ? 1f : 0f; }
	}

	public class UnityButtonSource : InputControlSource
	{
		readonly int m_button;
		public UnityButtonSource( int button ) { m_button = button; }
		public float GetValue( InputDevice device )
		{
			return device is UnityInputDevice d && UnityEngine.Input.GetKey( "joystick " + d.JoystickId + " button " + m_button ) ? 1f : 0f;
		}
	}

	public class UnityAnalogSource : InputControlSource
	{
		readonly int m_analog;
		public UnityAnalogSource( int analog ) { m_analog = analog; }
		public float GetValue( InputDevice device )
		{
			return device is UnityInputDevice d ? UnityEngine.Input.GetAxisRaw( "joystick " + d.JoystickId + " analog " + m_analog ) : 0f;
		}
	}

	/// <summary>One source feeding one control: the source's range maps onto the target's, then the dead zones apply.</summary>
	public class InputControlMapping
	{
		public string Handle = "";
		public InputControlType Target;
		public InputControlSource Source;
		public InputRange SourceRange = InputRange.MinusOneToOne;
		public InputRange TargetRange = InputRange.MinusOneToOne;
		public float LowerDeadZone = 0f;
		public float UpperDeadZone = 1f;

		/// <summary>
		/// Only the ranges and the mapping's dead zones shape the value here; InControl's mappings
		/// also offer Invert, Scale and Raw, none of which this stub has.
		/// </summary>
		public float MapValue( float value )
		{
			if ( SourceRange.Type == InputRangeType.None || TargetRange.Type == InputRangeType.None || !SourceRange.Includes( value ) )
			{
				return 0f;
			}
			float t = ( value - SourceRange.Value0 ) / ( SourceRange.Value1 - SourceRange.Value0 );
			t = Math.Abs( t ) <= LowerDeadZone ? 0f : Math.Min( 1f, ( Math.Abs( t ) - LowerDeadZone ) / ( UpperDeadZone - LowerDeadZone ) );
			return TargetRange.Value0 + ( TargetRange.Value1 - TargetRange.Value0 ) * t;
		}
	}
}
