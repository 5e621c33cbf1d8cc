namespace DORNEMEX.GameState.TrackUnlock
{
	public class ChallengeUnlockInfo
	{
		public int unlockIdx;
	}

	/// <summary>
	/// A win at a track unlocks the first challenge there that the player does not have yet.
	/// </summary>
	public static class ChallengeUnlockManager
	{
		/// <summary>
		/// Compares the track record kept from before the race with the record now; null when the
		/// race won nothing new.
		/// </summary>
		public static ChallengeUnlockInfo CheckForChallenge()
		{
			TrackRecord before = GSProxy.GetCachedTrackRecord();
			if (before == null || GSProxy.playerState.GetTrackRecord(before.league, before.trackId, before.recordId).win_badge_count <= before.win_badge_count)
			{
				return null;
			}
			var scenarios = GameDataProvider.loaded.scenarioList;
			for (int i = 0; i < scenarios.Count; ++i)
			{
				if (!GSProxy.playerState.unlockedScenarios.Contains(i) && EventListUtil.GetEventInfo(scenarios[i].GetEventId()).track.id == before.trackId)
				{
					return new ChallengeUnlockInfo { unlockIdx = i };
				}
			}
			return null;
		}
	}
}
