using System.Collections;

namespace DORNEMEX.Platform
{
	/// <summary>
	/// Finds the platform's downloadable content and mounts it.
	/// </summary>
	public interface IPlatformDLCLoader
	{
		string[] GetAllDLCPaths();
		bool IsNewDLCAvailable();
		IEnumerator MountAllDLC();
	}
}
