using System;
using System.Collections;
using System.IO;
using System.Linq;
using DORNEMEX.Globals;
using DORNEMEX.Input;
using InControl;

namespace DORNEMEX.Platform.PC
{
	/// <summary>
	/// Joins InControl's devices to the game's input system: profiles from the user's profile
	/// folder, each attached device registered, player 0's one device merged from all of them,
	/// and a template profile written for a joystick that no profile matches.
	/// </summary>
	public static class PCInputDevices
	{
		const string PROFILE_FOLDER = "DeviceProfiles";
		const string PROFILE_EXTENSION = ".txt";

		/// <summary>
		/// Raised with the location of the template profile written for an unknown joystick.
		/// </summary>
		public static event Action<string> e_OnUnknownDevice;

		static DORNEMEXAdditiveInputDevice s_player0_device;
		static InputDevice s_player0_active;

		public static string GetProfileFolder()
		{
			return Path.Combine(AppManager.GetApplicationUserDirectoryPath(), PROFILE_FOLDER);
		}

		public static IEnumerator Init()
		{
			s_player0_device = null;
			PCForceFeedbackDevice.InitDirectInput();
			InputManager.OnDeviceAttached -= on_device_attached;
			InputManager.OnDeviceAttached += on_device_attached;
			InputManager.OnDeviceDetached -= on_device_detached;
			InputManager.OnDeviceDetached += on_device_detached;
			InputManager.AddProfile(new KeyboardAndMouseProfile());
			if (Directory.Exists(GetProfileFolder()))
			{
				foreach (string file in Directory.GetFiles(GetProfileFolder(), "*" + PROFILE_EXTENSION))
				{
					UnityInputDeviceProfile profile = CustomDORNEMEXUnityInputDeviceProfileLoader.LoadDeviceProfileFromFile(file);
					if (profile != null)
					{
						InputManager.AddProfile(profile);
					}
				}
			}
			// InControl comes up last, so that a joystick plugged in before the start meets the
			// handlers and the player's profiles.
			yield return PCIncontrol.InstantiateIncontrol();
			s_player0_device = new DORNEMEXAdditiveInputDevice();
			s_player0_active = InputDevice.Null;
			MessageRelay.Instance.e_OnLateUpdate += update_player0_device;
		}

		/// <summary>
		/// Before the next read, hands player 0's device InControl's active device and the other
		/// attached devices, less those that player 1 has (split screen).
		/// </summary>
		static void update_player0_device()
		{
			IPlayerControls player1 = InputSys.Global().GetPlayerControls(1);
			InputDevice active = InputManager.ActiveDevice;
			if (player1.HasAssociatedDevice(active))
			{
				// Player 1's press leaves player 0 on the device it last used.
				active = s_player0_active.IsAttached && !player1.HasAssociatedDevice(s_player0_active) ? s_player0_active : InputDevice.Null;
			}
			s_player0_device.UpdateDeviceList(active, InputManager.Devices.Where(d => d != active && !player1.HasAssociatedDevice(d)).ToArray());
			if (active != s_player0_active)
			{
				// Player 0 reads whether its device is primary or a wheel when it is associated.
				s_player0_active = active;
				InputSys.Global().ClearDeviceAssociations(s_player0_device);
				InputSys.Global().GetPlayerControls(0).AssociateDevice(s_player0_device);
			}
		}

		static void on_device_attached(InputDevice d)
		{
			if (!d.IsKnown)
			{
				string path = write_template_profile(((UnityInputDevice)d).JoystickName);
				if (e_OnUnknownDevice != null)
				{
					e_OnUnknownDevice(path);
				}
				return;
			}
			if (d.HasForceFeedback)
			{
				IForceFeedbackDevice ff = new PCForceFeedbackDevice();
				ff.Initialize();
				d.ForceFeedbackDevice = ff;
			}
			InputSys.Global().RegisterDevice(d);
			if (s_player0_device != null)
			{
				// Made anew so that it stays after the real devices, and a press is found on the
				// device that made it.
				s_player0_device.Destroy();
				s_player0_device = new DORNEMEXAdditiveInputDevice();
				s_player0_active = InputDevice.Null;
			}
		}

		static void on_device_detached(InputDevice d)
		{
			if (d.ForceFeedbackDevice != null)
			{
				d.ForceFeedbackDevice.Destroy();
				d.ForceFeedbackDevice = null;
			}
			InputSys.Global().DeregisterDevice(d);
		}

		/// <summary>
		/// A file the player already has (perhaps being edited) is left as it is.
		/// </summary>
		static string write_template_profile(string joystick_name)
		{
			string file_name = string.Join("_", joystick_name.Split(Path.GetInvalidFileNameChars()));
			string path = Path.Combine(GetProfileFolder(), file_name + PROFILE_EXTENSION);
			if (!File.Exists(path))
			{
				Directory.CreateDirectory(GetProfileFolder());
				new CustomDORNEMEXUnityInputDeviceProfileWriter(path).WriteDeviceProfileTemplateToFile(joystick_name);
			}
			return path;
		}
	}
}
