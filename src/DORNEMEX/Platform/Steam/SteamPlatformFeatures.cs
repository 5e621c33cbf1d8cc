using System.Collections;
using DORNEMEX.Platform.PC;
using UnityEngine;

namespace DORNEMEX.Platform.Steam
{
	public class SteamPlatformFeatures : IPlatformFeatures
	{
		readonly PlatformType m_platform_type = new PlatformType(PlatformType.Platform.STEAM);
		readonly IPlatformCommandLineParams m_command_line_params = new PCPlatformCommandLineParams();

		PlatformType IPlatformFeatures.GetPlatformType() { return m_platform_type; }

		IPlatformCommandLineParams IPlatformFeatures.GetCommandLineParams() { return m_command_line_params; }

		/// <summary>
		/// Brings Steam up; the game goes on without it if it doesn't initialise.
		/// </summary>
		IEnumerator IPlatformFeatures.PlatformInit()
		{
			if (!SteamManager.Initialized)
			{
				new GameObject("SteamManager").AddComponent<SteamManager>();
			}
			yield return null;
		}
	}
}
