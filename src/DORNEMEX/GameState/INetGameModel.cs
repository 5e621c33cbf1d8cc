namespace DORNEMEX.GameState
{
	/// <summary>
	/// An online game: the lobby it was set up in.
	/// </summary>
	public interface INetGameModel
	{
		INetLobby GetCachedGameInfo();
	}
}
