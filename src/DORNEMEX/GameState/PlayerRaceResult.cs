namespace DORNEMEX.GameState
{
	/// <summary>
	/// What a race did to the player's record at the track.
	/// </summary>
	public class PlayerRaceResult
	{
		// The rating after the race.
		public int TrackRating;
		int m_rating_increase;
		int m_races_increase;

		public PlayerRaceResult(int track_rating, int rating_increase, int races_increase)
		{
			TrackRating = track_rating;
			m_rating_increase = rating_increase;
			m_races_increase = races_increase;
		}

		public int GetRatingIncrease() { return m_rating_increase; }

		public int GetRacesIncrease() { return m_races_increase; }
	}
}
