/*
 * Bundles a network user list with an optional chat activity, which stays null unless the
 * constructor is given one.
 */
using System.Collections.Generic;
using DORNEMEX.GameState;

namespace DORNEMEX.UI.Screens.Multiplayer_MachLobbyViewer
{
	public struct UserUpdateData
	{
		public IList<INetUser> userList;
		public CryptoDLL.ChatActivity chatActivity;

		public UserUpdateData (IList<INetUser> user_list, CryptoDLL.ChatActivity chat_activity = null)
		{
			userList = user_list;
			chatActivity = chat_activity;
		}
	}
}
