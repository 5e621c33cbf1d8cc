using System.IO;
using UnityEngine;

namespace DORNEMEX.Platform
{
	/// <summary>
	/// Where the streaming assets of each kind live.
	/// </summary>
	public static class PlatformStreamingAssetsHelper
	{
		public enum Location
		{
			PlatformSpecific,
		}

		const string PLATFORM_FOLDER = "PC";

		public static string GetPath(Location location)
		{
			return Path.Combine(Application.streamingAssetsPath, PLATFORM_FOLDER);
		}
	}
}
