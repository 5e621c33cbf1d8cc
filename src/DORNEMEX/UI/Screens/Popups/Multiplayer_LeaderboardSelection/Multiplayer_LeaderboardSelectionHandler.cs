using System.Collections;
using DORNEMEX.Types;
using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Popups.Multiplayer_LeaderboardSelection
{
	public class Multiplayer_LeaderboardSelectionReturn : HandlerReturn
	{
		public bool accept;
		public LeaderboardSearchParams.LeaderboardType leaderboardType;
		public LeagueType series;
		public TrackId track;
	}

	/// <summary>
	/// A board picked in a popup: type, series and track. The home screen's code for it is never
	/// called, and no popup screen is made for it; until one is, accept hands back the board it
	/// was opened with and cancel nothing.
	/// </summary>
	public class Multiplayer_LeaderboardSelectionHandler : AMachScreenHandler<Multiplayer_LeaderboardSelectionReturn>
	{
		readonly Multiplayer_LeaderboardSelectionReturn m_start;

		public Multiplayer_LeaderboardSelectionHandler(LeaderboardSearchParams.LeaderboardType type, TrackId track, LeagueType series)
			: base("DORNEMEX.UI.Screens.Popups.Multiplayer_LeaderboardSelection.Multiplayer_LeaderboardSelection")
		{
			m_start = new Multiplayer_LeaderboardSelectionReturn { accept = true, leaderboardType = type, series = series, track = track };
		}

		protected override IEnumerator mach_update()
		{
			while (true)
			{
				if (m_input_state.ACCEPT_BTN)
				{
					SetReturnValue(m_start);
					yield break;
				}
				if (m_input_state.CANCEL_BTN)
				{
					yield break;
				}
				yield return null;
			}
		}

		public override Multiplayer_LeaderboardSelectionReturn GetExitValue() { return new Multiplayer_LeaderboardSelectionReturn(); }
	}
}
