/*
 * Reports achievements to Steam through Steamworks, and does nothing while SteamManager is not
 * initialised.
 */
using UnityEngine;

namespace DORNEMEX.Platform.Steam
{
    public class SteamAchievements : IPlatAchievements
    {
		public void UserBegin()
		{
			if (SteamManager.Initialized)
			{
				Steamworks.SteamUserStats.RequestCurrentStats();
			}
		}

		public void UserEnd()
		{
		}

		void IPlatAchievements.NotifyAchievementCompleted(AwardType ach)
        {
			if (SteamManager.Initialized)
			{
				// The achievement's API name is the enum member's name, so each AwardType name
				// must match a Steam achievement id. StoreStats then sends the change.
				Steamworks.SteamUserStats.SetAchievement(ach.ToString());
				Steamworks.SteamUserStats.StoreStats();
			}
		}
    }
}
