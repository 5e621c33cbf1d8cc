namespace DORNEMEX.GameState
{
	/// <summary>
	/// Where the game reaches its state.
	/// </summary>
	public static class GSProxy
	{
		public static PlayerState playerState = new PlayerState();
	}
}
