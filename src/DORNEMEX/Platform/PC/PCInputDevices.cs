using System;
using System.Collections;
using System.IO;
using DORNEMEX.Globals;
using DORNEMEX.Input;
using InControl;

namespace DORNEMEX.Platform.PC
{
	/// <summary>
	/// Joins InControl's devices to the game's input system: profiles from the user's profile
	/// folder, each attached device registered, the keyboard given to player 0, and a template
	/// profile written for a joystick that no profile matches.
	/// </summary>
	public static class PCInputDevices
	{
		const string PROFILE_FOLDER = "DeviceProfiles";
		const string PROFILE_EXTENSION = ".txt";

		/// <summary>
		/// Raised with the location of the template profile written for an unknown joystick.
		/// </summary>
		public static event Action<string> e_OnUnknownDevice;

		public static string GetProfileFolder()
		{
			return Path.Combine(AppManager.GetApplicationUserDirectoryPath(), PROFILE_FOLDER);
		}

		public static IEnumerator Init()
		{
			yield return PCIncontrol.InstantiateIncontrol();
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
			if (d.IsKeyboard)
			{
				InputSys.Global().GetPlayerControls(0).AssociateDevice(d);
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
