/*
 * Wraps a platform enum value and classifies it.
 */
using DORNEMEX.Debug;
using DORNEMEX.Platform;
using DORNEMEX.Types;
using DORNEMEX.Utility.Coroutines;
using UnityEngine;

namespace DORNEMEX
{
	public class PlatformType
	{
		public enum Platform
		{
			WINDOWS,
			STEAM,
			XBOXONE,
			PS4,
		}

		public readonly Platform platform;

		public PlatformType(Platform p) { this.platform = p; }

		/// <summary>
		/// Both WINDOWS and STEAM count as PC, while XBOXONE and PS4 do not.
		/// </summary>
		public bool isPC { get { return this.platform == Platform.WINDOWS || this.platform == Platform.STEAM; } }
	}
}
