/*
 * Keeps one disconnect handler in a static field shared by all instances. Installing a handler
 * replaces any earlier one, and FakeDisconnect calls the installed handler or does nothing when
 * none is set.
 */
using DORNEMEX;

namespace DORNEMEX.Platform.PC
{
	public class PCNetworkConnectionManager : IPlatformNetworkConnectionManager
	{
		static PlatformNetworkConnectionDisconnectHandler s_h;

		public static void FakeDisconnect()
		{
			if (s_h != null)
			{
				s_h.Invoke();
			}
		}

		void IPlatformNetworkConnectionManager.InstallDisconnectHandler(PlatformNetworkConnectionDisconnectHandler h)
		{
			s_h = h;
		}

		void IPlatformNetworkConnectionManager.UninstallDisconnectHandler()
		{
			s_h = null;
		}

	}
}
