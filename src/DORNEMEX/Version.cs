using System;
using System.IO;

namespace DORNEMEX
{
	public static class Version
	{
		/// <summary>
		/// When this build of the game was made: the time its assembly was written.
		/// </summary>
		public static DateTime GetBuildDateTime()
		{
			return File.GetLastWriteTime(typeof(Version).Assembly.Location);
		}
	}
}
