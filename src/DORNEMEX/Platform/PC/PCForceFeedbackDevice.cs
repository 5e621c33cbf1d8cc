/*
 * Drives a single force-feedback device through the DirectInputFF native plugin. InitDirectInput
 * must run first, because it sets a static flag that every instance checks, and it ties plugin
 * teardown to the true application quit. Each instance tries to take device 0 in Initialize. It
 * releases the device when the application loses focus and takes it again when focus returns.
 * SetForce is forwarded only while both the plugin and a device are held. Destroy releases the
 * device and detaches the focus handler.
 */
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using UnityEngine;
using AOT;
using DORNEMEX;
using DORNEMEX.Globals;

namespace DORNEMEX.Platform.PC
{
	public class PCForceFeedbackDevice : IForceFeedbackDevice
	{
		bool m_has_device = false;
		int m_idx = -1;
		/// <summary>
		/// This flag is static, so one plugin initialisation is shared by all instances. Initialize
		/// and SetForce skip the device while it is false.
		/// </summary>
		static bool m_dinput_is_inited = false;

		[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
		struct LogData
		{
			[MarshalAs(UnmanagedType.LPWStr)]
			public string msg;
		};
		delegate void LogString_t(LogData d);
		[DllImport("DirectInputFF")]
		private static extern void InstallLogStringFn(LogString_t f);

		[MonoPInvokeCallback(typeof(LogString_t))]
		static void log_string(LogData d)
		{
		}

		static void ff_log(string fmt, params object[] args)
		{
		}

		bool allow_multiple_ff_devices()
		{
			return true;
		}

		bool try_acquire_device()
		{
			ff_log("PCForceFeedbackDevice: Attempting to create Force Feedback device");
			if (DirectInputFFImport.FindDevices())
			{
				// allow_multiple_ff_devices returns true, so the device-count check is never
				// reached. Device 0 is taken even when several devices are found, and it is the
				// only index ever acquired.
				if (allow_multiple_ff_devices() || DirectInputFFImport.GetNumDevices() == 1)
				{
					if (DirectInputFFImport.AcquireDevice(0))
					{
						m_idx = 0;
						m_has_device = true;
						ff_log("PCForceFeedbackDevice: Created Force Feedback device, index {0}", m_idx);
						return true; // have acquired
					}
					else
					{
						ff_log("PCForceFeedbackDevice: Failed to acquire device 0");
					}
				}
				else
				{
					ff_log("PCForceFeedbackDevice: More than one FF device found!");
				}
			}
			return false;
		}

		bool try_unacquire_device()
		{
			// When nothing is held this returns false without calling the plugin, so it can run on
			// every focus loss and again from Destroy.
			if (m_has_device)
			{
				DirectInputFFImport.ReleaseDevice(m_idx);
				m_idx = -1;
				m_has_device = false;
				ff_log("PCForceFeedbackDevice: Released Force Feedback device");
				return true;// have unacquired
			}
			return false;
		}

		void on_app_focus(bool has_focus)
		{
			if (has_focus)
			{
				// This guard prevents a second acquire when focus returns while the device is
				// still held.
				if (!m_has_device)
				{
					try_acquire_device();
				}
			}
			else
			{
				try_unacquire_device();
			}
		}

		public PCForceFeedbackDevice()
		{
			// The handler stays attached until Destroy removes it. An instance that is never
			// destroyed keeps receiving focus events.
			MessageRelay.Instance.e_OnApplicationFocus += on_app_focus;
		}

		public static void InitDirectInput()
		{
			m_dinput_is_inited = DirectInputFFImport.Initialize();
			if (m_dinput_is_inited)
			{
				ff_log("PCForceFeedbackDevice: DirectInputFF plugin init'ed");
			}
			else
			{
				ff_log("PCForceFeedbackDevice: Failed to init DirectInputFF");
			}
			// Teardown is tied to the true quit rather than to any instance's Destroy, so devices
			// can be acquired and released while the plugin stays initialised.
			MessageRelay.Instance.e_OnTrueApplicationQuit += UninitDirectInput;
		}

		public static void UninitDirectInput()
		{
			if (m_dinput_is_inited)
			{
				DirectInputFFImport.Destroy();
				m_dinput_is_inited = false;
				ff_log("PCForceFeedbackDevice: DirectInputFF plugin uninit'ed");
			}
		}

		#region IForceFeedbackDevice
		void IForceFeedbackDevice.Initialize()
		{
			if (m_dinput_is_inited)
			{
				if (try_acquire_device())
				{
					return;
				}
			}
			else
			{
				ff_log("PCForceFeedbackDevice: DirectInput is not init'ed");
			}
			ff_log("PCForceFeedbackDevice: Failed creating device");
		}

		void IForceFeedbackDevice.Destroy()
		{
			try_unacquire_device();
			MessageRelay.Instance.e_OnApplicationFocus -= on_app_focus;
		}

		/// <summary>
		/// The force value goes to the plugin unchanged, with no clamping or scaling here.
		/// </summary>
		void IForceFeedbackDevice.SetForce(float f)
		{
			if (m_dinput_is_inited && m_has_device)
			{
				DirectInputFFImport.SetForce(m_idx, f);
			}
		}
		#endregion
	}
}
