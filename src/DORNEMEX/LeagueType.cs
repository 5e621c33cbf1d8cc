namespace DORNEMEX
{
	/// <summary>
	/// The three series. CrateRacing and NationalSeries name the first and the last of them, so a
	/// loop over either range sees the same three.
	/// </summary>
	public enum LeagueType
	{
		CUP,
		XFINITY,
		TRUCK,
		MAX,

		CrateRacing = CUP,
		NationalSeries = TRUCK,
	}
}
