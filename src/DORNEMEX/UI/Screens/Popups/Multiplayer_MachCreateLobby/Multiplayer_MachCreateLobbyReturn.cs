using DORNEMEX.GameState;

namespace DORNEMEX.UI.Screens.Popups.Multiplayer_MachCreateLobby
{
	public class Multiplayer_MachCreateLobbyReturn : HandlerReturn
	{
		public bool accept;

		/// <summary>
		/// The session to create; set only on accept.
		/// </summary>
		public NGMSessionCreateParams lobbyParams;
	}
}
