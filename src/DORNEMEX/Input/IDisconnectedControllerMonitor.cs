namespace DORNEMEX.Input
{
	/// <summary>
	/// Watches the players in the game for one whose controller has gone.
	/// </summary>
	public interface IDisconnectedControllerMonitor
	{
		/// <summary>
		/// The first player in the game who had a controller and has none now; -1 if none.
		/// </summary>
		int GetDisconnectedControllerPlayerIdx();
		void SetNumberPlayers(int num_players);
	}

	public class DisconnectedControllerMonitor : IDisconnectedControllerMonitor
	{
		const int MAX_PLAYERS = 2;
		readonly bool[] m_had_controller = new bool[MAX_PLAYERS];
		int m_num_players = 1;

		public int GetDisconnectedControllerPlayerIdx()
		{
			for (int i = 0; i < m_num_players; ++i)
			{
				if (InputSys.Global().GetPlayerControls(i).HasPrimaryDevice())
				{
					m_had_controller[i] = true;
				}
				else if (m_had_controller[i])
				{
					return i;
				}
			}
			return -1;
		}

		public void SetNumberPlayers(int num_players)
		{
			m_num_players = num_players;
		}
	}
}
