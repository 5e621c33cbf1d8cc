/*
 * A singleton front for platform services. Its constructor always builds the Steam
 * implementations, and static accessors expose them through Instance. UserBegin and UserEnd set
 * the user-begun flag and start the matching user-features coroutine. PlatformInit starts the
 * platform-features init coroutine. Each of these returns the Unity Coroutine so callers can yield
 * on it.
 */
using DORNEMEX.Debug;
using DORNEMEX.Globals;
using DORNEMEX.Platform;
using DORNEMEX.Platform.Steam;
using DORNEMEX.Types;
using DORNEMEX.Utility.Coroutines;
using UnityEngine;

namespace DORNEMEX
{
	public class PlatformProxy : Singleton<PlatformProxy>
	{
		readonly IPlatformFeatures m_plat_features;
		readonly IPlatformUserFeatures m_plat_user_features;
		bool m_user_begun;

		public PlatformProxy()
		{
			m_plat_features = new SteamPlatformFeatures();
			m_plat_user_features = new SteamPlatformUserFeatures();
		}

		public static IPlatformUserFeatures platformUserFeatures
		{
			get
			{
				return Instance.m_plat_user_features;
			}
		}

		public static IPlatformFeatures platformFeatures { get { return Instance.m_plat_features; } }
		public static bool hasUserBegun { get { return Instance.m_user_begun; } }

		public static Coroutine UserBegin()
		{
			// The flag is set before the coroutine starts, so hasUserBegun reads true while user
			// setup is still running.
			Instance.m_user_begun = true;
			Util.Ignore(Instance.m_user_begun);
			var coro = DORNEMEXCoroutine<DORNEMEXCoroutineNoReturnVal>.Start("PlatformProxy.Begin", Instance.m_plat_user_features.UserBegin());
			return coro.theCoroutine;
		}

		public static Coroutine UserEnd()
		{
			Instance.m_user_begun = false;
			var coro = DORNEMEXCoroutine<DORNEMEXCoroutineNoReturnVal>.Start("PlatformProxy.End", Instance.m_plat_user_features.UserEnd());
			return coro.theCoroutine;
		}

		public static Coroutine PlatformInit()
		{
			// Unlike UserBegin and UserEnd, this starts the coroutine through
			// DORNEMEXCoroutine.StartCoroutine and gives it no name.
			return DORNEMEXCoroutine.StartCoroutine(Instance.m_plat_features.PlatformInit());
		}
	}
}
