namespace DORNEMEX
{
	/// <summary>
	/// One race of a rolling season: where it was run, and the player's place and points.
	/// </summary>
	public class RollingSeasonEvent
	{
		public TrackId TrackId;
		public int Points;
		public int Place;
	}
}
