using System.Collections;

namespace DORNEMEX.Platform.Steam
{
	public class SteamPlatformUserFeatures : IPlatformUserFeatures
	{
		readonly SteamAchievements m_achievements = new SteamAchievements();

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
