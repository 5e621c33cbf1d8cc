namespace DORNEMEX.GameState
{
	/// <summary>
	/// Where the game reaches its state; the save system fills it at start-up.
	/// </summary>
	public static class GSProxy
	{
		public static PlayerState playerState = new PlayerState();
		public static GameState gameState = new GameState();
	}
}
