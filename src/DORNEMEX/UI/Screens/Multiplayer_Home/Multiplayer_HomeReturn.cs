namespace DORNEMEX.UI.Screens.Multiplayer_Home
{
	public class Multiplayer_HomeReturn : HandlerReturn
	{
		public enum ReturnValue
		{
			NONE,
			LOBBY_SELECTION,
			DRIVER_SELECTION
		}

		/// <summary>
		/// NONE when the player backs out.
		/// </summary>
		public ReturnValue selection = ReturnValue.NONE;

		/// <summary>
		/// An online error sends the player back to the main menu.
		/// </summary>
		public bool drop_out;
	}
}
