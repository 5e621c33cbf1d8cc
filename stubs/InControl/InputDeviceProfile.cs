// Stand-in for InControl's device profiles, as the project's fork of it: profiles say whether
// their device is a wheel, has force feedback or is an add-on. Compiled with the game's
// scripts (see src/Game.csproj).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace InControl
{
	public abstract class InputDeviceProfile
	{
		public string Name = "";
		public string Meta = "";
		public float Sensitivity = 1f;
		public float LowerDeadZone = 0f;
		public float UpperDeadZone = 1f;
		public InputControlMapping[] AnalogMappings = new InputControlMapping[0];
		public InputControlMapping[] ButtonMappings = new InputControlMapping[0];

		public virtual bool IsWheel { get { return false; } }
		public virtual bool HasForceFeedback { get { return false; } }
		public virtual bool IsAddOnDevice { get { return false; } }
		public virtual bool IsKeyboard { get { return false; } }
		public virtual bool IsKnown { get { return true; } }
	}

	public class UnityInputDeviceProfile : InputDeviceProfile
	{
		/// <summary>The platform the game was built for, as profiles name it.</summary>
		public const string PLATFORM = "Windows";

		public string[] SupportedPlatforms = new string[0];
		public string[] JoystickNames = new string[0];

		public static readonly InputControlSource Button0 = new UnityButtonSource( 0 ), Button1 = new UnityButtonSource( 1 ), Button2 = new UnityButtonSource( 2 ),
			Button3 = new UnityButtonSource( 3 ), Button4 = new UnityButtonSource( 4 ), Button5 = new UnityButtonSource( 5 ), Button6 = new UnityButtonSource( 6 ),
			Button7 = new UnityButtonSource( 7 ), Button8 = new UnityButtonSource( 8 ), Button9 = new UnityButtonSource( 9 ), Button10 = new UnityButtonSource( 10 ),
			Button11 = new UnityButtonSource( 11 ), Button12 = new UnityButtonSource( 12 ), Button13 = new UnityButtonSource( 13 ), Button14 = new UnityButtonSource( 14 ),
			Button15 = new UnityButtonSource( 15 ), Button16 = new UnityButtonSource( 16 ), Button17 = new UnityButtonSource( 17 ), Button18 = new UnityButtonSource( 18 ),
			Button19 = new UnityButtonSource( 19 );

		public static readonly InputControlSource Analog0 = new UnityAnalogSource( 0 ), Analog1 = new UnityAnalogSource( 1 ), Analog2 = new UnityAnalogSource( 2 ),
			Analog3 = new UnityAnalogSource( 3 ), Analog4 = new UnityAnalogSource( 4 ), Analog5 = new UnityAnalogSource( 5 ), Analog6 = new UnityAnalogSource( 6 ),
			Analog7 = new UnityAnalogSource( 7 ), Analog8 = new UnityAnalogSource( 8 ), Analog9 = new UnityAnalogSource( 9 ), Analog10 = new UnityAnalogSource( 10 ),
			Analog11 = new UnityAnalogSource( 11 ), Analog12 = new UnityAnalogSource( 12 ), Analog13 = new UnityAnalogSource( 13 ), Analog14 = new UnityAnalogSource( 14 ),
			Analog15 = new UnityAnalogSource( 15 ), Analog16 = new UnityAnalogSource( 16 ), Analog17 = new UnityAnalogSource( 17 ), Analog18 = new UnityAnalogSource( 18 ),
			Analog19 = new UnityAnalogSource( 19 );

		/// <summary>The joystick sources by the names profile files use ("Button3", "Analog0"), and back.</summary>
		public static readonly Dictionary<string, InputControlSource> m_sources = typeof( UnityInputDeviceProfile )
			.GetFields( System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static )
			.Where( f => f.FieldType == typeof( InputControlSource ) )
			.ToDictionary( f => f.Name, f => (InputControlSource)f.GetValue( null ) );

		public static readonly Dictionary<InputControlSource, string> m_source_names = m_sources.ToDictionary( p => p.Value, p => p.Key );

		public bool IsSupportedOnThisPlatform
		{
			// The fixed PLATFORM name is matched by prefix, whatever system the game runs on,
			// unlike InControl, which checks the platform string of the running system.
			get { return SupportedPlatforms.Length == 0 || SupportedPlatforms.Any( p => PLATFORM.StartsWith( p, StringComparison.OrdinalIgnoreCase ) ); }
		}

		public bool HasJoystickName( string name )
		{
			// Matches exact names only, ignoring case; InControl's profiles can also match a
			// joystick by regular expression.
			return JoystickNames.Any( n => string.Equals( n, name, StringComparison.OrdinalIgnoreCase ) );
		}
	}

	/// <summary>The profile of a joystick that no profile matches: it has no controls.</summary>
	public class UnknownUnityInputDeviceProfile : UnityInputDeviceProfile
	{
		/// <summary>
		/// Gets no mappings, so its device never reads a button or axis, unlike InControl's unknown
		/// profile, which maps the generic joystick buttons and analogs.
		/// </summary>
		public UnknownUnityInputDeviceProfile( string joystick_name )
		{
			Name = joystick_name;
			JoystickNames = new[] { joystick_name };
		}

		public override bool IsKnown { get { return false; } }
		public override bool IsAddOnDevice { get { return true; } }
	}

	/// <summary>Marks a profile that the manager finds by itself.</summary>
	[AttributeUsage( AttributeTargets.Class )]
	public class AutoDiscoverAttribute : Attribute { }

	public static class Utility
	{
		public static string ReadFromFile( string path ) { return File.ReadAllText( path ); }

		public static void WriteToFile( string path, string data ) { File.WriteAllText( path, data ); }
	}
}
