using System.Collections;
using DORNEMEX.Utility.MemCard;

namespace DORNEMEX.GameState
{
	/// <summary>
	/// Where the game reaches its state; the save system fills it at start-up.
	/// </summary>
	public static class GSProxy
	{
		public static PlayerState playerState = new PlayerState();
		public static GameState gameState = new GameState();

		static TrackRecord s_cached_track_record;

		/// <summary>
		/// The career goes, and the save without it is written.
		/// </summary>
		public static IEnumerator ResetCareerData()
		{
			gameState.career = null;
			yield return MemCardSystem.Save();
		}

		/// <summary>
		/// Keeps a copy of the record as it is before a race, so the screens after it can count up
		/// from it.
		/// </summary>
		public static void CacheTrackRecord(LeagueType league, TrackId track)
		{
			TrackRecord record = playerState.GetTrackRecord(league, track, TrackRecordIDs.RACE);
			s_cached_track_record = new TrackRecord { league = league, trackId = track, rating = record.rating, races = record.races, win_badge_count = record.win_badge_count, fastest_lap = record.fastest_lap };
		}

		/// <summary>
		/// Null when no race has been cached.
		/// </summary>
		public static TrackRecord GetCachedTrackRecord() { return s_cached_track_record; }

		public static void ClearCacheWinsAtCurrentTrack() { s_cached_track_record = null; }

		/// <summary>
		/// The race run when none was chosen: the first event of the game data.
		/// </summary>
		public static IEventInfo GetDefaultEventInfo() { return GameDataProvider.loaded.eventList[0]; }

		/// <summary>
		/// Player 0 is the signed-in platform user.
		/// </summary>
		public static string GetPlayerName(int player)
		{
			return player == 0 ? Steamworks.SteamFriends.GetPersonaName() : "PLAYER " + (player + 1);
		}
	}
}
