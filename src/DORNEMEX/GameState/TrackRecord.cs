namespace DORNEMEX.GameState
{
	public enum TrackRecordIDs
	{
		RACE,
	}

	/// <summary>
	/// What the player has done at a track in a series.
	/// </summary>
	public class TrackRecord
	{
		public LeagueType league;
		public TrackId trackId;
		public TrackRecordIDs recordId;
		public int rating;
		public int races;
		public int win_badge_count;
		public float fastest_lap;
	}
}
