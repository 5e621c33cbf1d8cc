using System.Collections;
using DORNEMEX.Platform.PC;
using UnityEngine;

namespace DORNEMEX.Platform.Steam
{
	public class SteamPlatformFeatures : IPlatformFeatures
	{
		readonly PlatformType m_platform_type = new PlatformType(PlatformType.Platform.STEAM);
		readonly IPlatformCommandLineParams m_command_line_params = new PCPlatformCommandLineParams();
		readonly IPlatformDLCLoader m_dlc_loader = new PCPlatformDLCLoader();

		PlatformType IPlatformFeatures.GetPlatformType() { return m_platform_type; }

		IPlatformCommandLineParams IPlatformFeatures.GetCommandLineParams() { return m_command_line_params; }

		IPlatformDLCLoader IPlatformFeatures.GetDLCLoader() { return m_dlc_loader; }

		/// <summary>
		/// Brings Steam up; the game goes on without it if it doesn't initialise. Then lists the DLC
		/// packages there are now and mounts them.
		/// </summary>
		IEnumerator IPlatformFeatures.PlatformInit()
		{
			if (!SteamManager.Initialized)
			{
				new GameObject("SteamManager").AddComponent<SteamManager>();
			}
			yield return null;
			m_dlc_loader.GetAllDLCPaths();
			yield return m_dlc_loader.MountAllDLC();
		}
	}
}
