namespace DORNEMEX
{
	/// <summary>
	/// The drivers the players race with, by player index.
	/// </summary>
	public enum DriverId
	{
		PLAYER,
		PLAYER2,
	}
}
