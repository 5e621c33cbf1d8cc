using System.Collections;
using DORNEMEX.GameState;
using DORNEMEX.Platform.PC;
using DORNEMEX.Utility.MemCard;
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
			// A scene run on its own, outside the game: it keeps its own graphics settings.
			SCENE_ONLY,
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
			GameDataProvider.Load();
			yield return MemCardSystem.Load();
			apply_settings();
			yield return PCInputDevices.Init();
			s_inited = true;
		}

		/// <summary>
		/// The loaded settings that take effect outside the screens: the volumes.
		/// </summary>
		static void apply_settings()
		{
			var settings = GSProxy.playerState.GetSettingsData();
			DORNEMEXAudioMixerManager.SetVolume(DORNEMEXAudioMixerManager.Mixer.MAIN_MUSIC, settings.musicVolume);
			DORNEMEXAudioMixerManager.SetVolume(DORNEMEXAudioMixerManager.Mixer.MAIN_EFFECTS, settings.sfxVolume);
		}
	}
}
