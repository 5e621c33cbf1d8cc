/*
 * Gives the signed-in Steam user the platform's user services. Each getter returns an object made
 * with this instance, so repeated calls share it. UserBegin and UserEnd only pass the user's start
 * and end on to the achievements object, and they finish without waiting a frame.
 */
using System.Collections;
using DORNEMEX.Input;

namespace DORNEMEX.Platform.Steam
{
	public class SteamPlatformUserFeatures : IPlatformUserFeatures
	{
		/// <summary>
		/// No getter returns this object; it is reached only through UserBegin and UserEnd.
		/// </summary>
		readonly SteamAchievements m_achievements = new SteamAchievements();
		readonly IDisconnectedControllerMonitor m_controller_monitor = new DisconnectedControllerMonitor();
		readonly IPlatformAgeGate m_age_gate = new SteamAgeGate();
		readonly IPlatformMarketplace m_marketplace = new SteamMarketplace();
		readonly IPlatformPlayerTools m_player_tools = new SteamPlayerTools();

		IPlatformAgeGate IPlatformUserFeatures.GetAgeGate() { return m_age_gate; }

		IPlatformMarketplace IPlatformUserFeatures.GetMarketplace() { return m_marketplace; }

		IPlatformPlayerTools IPlatformUserFeatures.GetPlayerTools() { return m_player_tools; }

		IDisconnectedControllerMonitor IPlatformUserFeatures.GetDisconnectedControllerMonitor() { return m_controller_monitor; }

		IEnumerator IPlatformUserFeatures.UserBegin()
		{
			m_achievements.UserBegin();
			yield break;
		}

		IEnumerator IPlatformUserFeatures.UserEnd()
		{
			m_achievements.UserEnd();
			yield break;
		}
	}
}
