namespace DORNEMEX.Platform
{
	/// <summary>
	/// The awards the game gives; each name is the platform's achievement name.
	/// </summary>
	public enum AwardType
	{
	}

	public interface IPlatAchievements
	{
		void NotifyAchievementCompleted(AwardType ach);
	}
}
