namespace DORNEMEX.GameState
{
	/// <summary>
	/// Where the game reaches its state; the save system fills it at start-up.
	/// </summary>
	public static class GSProxy
	{
		public static PlayerState playerState = new PlayerState();
		public static GameState gameState = new GameState();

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
