using Steamworks;

namespace DORNEMEX.Platform.Steam
{
	/// <summary>
	/// A profile opens in the Steam overlay.
	/// </summary>
	public class SteamPlayerTools : IPlatformPlayerTools
	{
		public void ViewPlayerInfo(string user)
		{
			SteamFriends.ActivateGameOverlayToUser("steamid", user);
		}
	}
}
