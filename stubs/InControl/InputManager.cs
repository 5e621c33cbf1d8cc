// Stand-in for InControl's manager: finds the profiles, attaches a device for the keyboard and
// for each joystick, and updates every device each frame. Compiled with the game's scripts
// (see src/Game.csproj).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace InControl
{
	public static class InputManager
	{
		public static event Action<InputDevice> OnDeviceAttached;
		public static event Action<InputDevice> OnDeviceDetached;

		static readonly List<InputDevice> s_devices = new List<InputDevice>();
		static readonly List<UnityInputDeviceProfile> s_profiles = new List<UnityInputDeviceProfile>();

		public static IList<InputDevice> Devices { get { return s_devices.AsReadOnly(); } }
		public static InputDevice ActiveDevice { get; private set; } = InputDevice.Null;
		public static bool IsSetup { get; private set; }

		/// <summary>Takes in every profile marked [AutoDiscover].</summary>
		public static void Setup()
		{
			if ( IsSetup ) { return; }
			IsSetup = true;
			foreach ( Type t in AppDomain.CurrentDomain.GetAssemblies().SelectMany( a => a.GetTypes() ) )
			{
				if ( typeof( UnityInputDeviceProfile ).IsAssignableFrom( t ) && t.IsDefined( typeof( AutoDiscoverAttribute ), false ) )
				{
					AddProfile( (UnityInputDeviceProfile)Activator.CreateInstance( t ) );
				}
			}
		}

		/// <summary>
		/// A profile for this platform joins the others; a keyboard profile attaches its device at
		/// once. A later profile wins over an earlier one for the same joystick.
		/// </summary>
		public static void AddProfile( UnityInputDeviceProfile profile )
		{
			if ( !profile.IsSupportedOnThisPlatform ) { return; }
			s_profiles.Insert( 0, profile );
			if ( profile.IsKeyboard ) { attach( new UnityInputDevice( profile ) ); }
		}

		public static void Update()
		{
			refresh_joysticks();
			foreach ( InputDevice d in s_devices.ToList() )
			{
				d.Update();
				if ( d.AnyButton.IsPressed || d.LeftStick.IsPressed || d.DPad.IsPressed ) { ActiveDevice = d; }
			}
		}

		/// <summary>Drops every device and profile, as the app goes away: no detach events.</summary>
		public static void Reset()
		{
			foreach ( InputDevice d in s_devices ) { d.m_attached = false; }
			s_devices.Clear();
			s_profiles.Clear();
			ActiveDevice = InputDevice.Null;
			IsSetup = false;
		}

		static void refresh_joysticks()
		{
			string[] names = UnityEngine.Input.GetJoystickNames();
			foreach ( UnityInputDevice d in s_devices.OfType<UnityInputDevice>().Where( d => d.JoystickId > 0 ).ToList() )
			{
				if ( d.JoystickId > names.Length || names[d.JoystickId - 1] != d.JoystickName ) { detach( d ); }
			}
			for ( int i = 0; i < names.Length; ++i )
			{
				int id = i + 1;
				if ( string.IsNullOrEmpty( names[i] ) || s_devices.OfType<UnityInputDevice>().Any( d => d.JoystickId == id ) ) { continue; }
				UnityInputDeviceProfile profile = s_profiles.FirstOrDefault( p => p.HasJoystickName( names[i] ) )
					?? new UnknownUnityInputDeviceProfile( names[i] );
				attach( new UnityInputDevice( profile, id, names[i] ) );
			}
		}

		static void attach( InputDevice d )
		{
			d.m_attached = true;
			s_devices.Add( d );
			OnDeviceAttached?.Invoke( d );
		}

		static void detach( InputDevice d )
		{
			d.m_attached = false;
			s_devices.Remove( d );
			if ( ActiveDevice == d ) { ActiveDevice = InputDevice.Null; }
			OnDeviceDetached?.Invoke( d );
		}
	}

	/// <summary>The component of the "InControl" object: runs the manager while it lives.</summary>
	public class InControlManager : MonoBehaviour
	{
		void OnEnable() { InputManager.Setup(); }

		void Update() { InputManager.Update(); }

		void OnDestroy() { InputManager.Reset(); }
	}
}
