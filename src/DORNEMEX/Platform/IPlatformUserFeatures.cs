using System.Collections;
using DORNEMEX.Input;

namespace DORNEMEX.Platform
{
	/// <summary>
	/// What the platform offers the signed-in user.
	/// </summary>
	public interface IPlatformUserFeatures
	{
		IEnumerator UserBegin();
		IEnumerator UserEnd();
		IDisconnectedControllerMonitor GetDisconnectedControllerMonitor();
		IPlatformAgeGate GetAgeGate();
		IPlatformMarketplace GetMarketplace();
		IPlatformPlayerTools GetPlayerTools();
	}
}
