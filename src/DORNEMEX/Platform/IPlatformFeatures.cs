using System.Collections;

namespace DORNEMEX.Platform
{
	/// <summary>
	/// What the platform offers the game as a whole.
	/// </summary>
	public interface IPlatformFeatures
	{
		PlatformType GetPlatformType();
		IPlatformCommandLineParams GetCommandLineParams();
		IPlatformDLCLoader GetDLCLoader();
		IEnumerator PlatformInit();
	}

	public interface IPlatformCommandLineParams
	{
		bool ShouldResetGraphics();
	}
}
