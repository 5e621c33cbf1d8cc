using System.Collections;
using DORNEMEX.Platform.PC;
using UnityEngine;

namespace DORNEMEX.Globals
{
	/// <summary>
	/// Lives in the boot scene and outlives it: runs the app's start-up work once, then reports
	/// the app as inited.
	/// </summary>
	public class AppManager : MonoBehaviour
	{
		public enum AppRunModeType
		{
			GAME_PROJECT,
		}

		static AppRunModeType? s_run_mode;
		static bool s_inited;

		public static void SetAppRunMode(AppRunModeType mode) { s_run_mode = mode; }

		public static bool AppRunModeIsGameProject() { return s_run_mode == AppRunModeType.GAME_PROJECT; }

		public static bool IsInited() { return s_inited; }

		public static string GetApplicationUserDirectoryPath() { return Application.persistentDataPath; }

		void Awake()
		{
			s_inited = false;
			DontDestroyOnLoad(gameObject);
		}

		IEnumerator Start()
		{
			yield return PlatformProxy.PlatformInit();
			yield return PCInputDevices.Init();
			s_inited = true;
		}
	}
}
