using System.Linq;
using DORNEMEX.UI.Elements.MachElements;

namespace DORNEMEX.GameState
{
	public partial interface ISeasonProgressPlayerViewModel
	{
		int GetPointsPos();
		int GetBracketPos();
		int GetTotalSeasonWins();
		int GetWinStreak();
		bool IsInChase();
	}

	/// <summary>
	/// The player's place in the season, by the season's rules (SeasonProgressViewModel).
	/// </summary>
	public partial class SeasonProgressPlayerViewModel
	{
		/// <summary>
		/// 0-based, in the points standings.
		/// </summary>
		public int GetPointsPos() { return player_row(new SeasonProgressViewModel(m_progress).GetPointsSortedStandings()).pointsPos; }

		/// <summary>
		/// 0-based, in the standings of the bracket under way: the drivers in contention first,
		/// then those out of it; in the regular bracket the points standings.
		/// </summary>
		public int GetBracketPos()
		{
			return System.Array.FindIndex(new SeasonProgressViewModel(m_progress).GetChaseSortedStandings(), is_player);
		}

		public int GetTotalSeasonWins() { return m_progress.finishes.Count(f => f.Count > 0 && f[0] == SeasonProgress.PLAYER); }

		/// <summary>
		/// The wins in a row up to the last event raced.
		/// </summary>
		public int GetWinStreak()
		{
			int streak = 0;
			for (int e = m_progress.finishes.Count - 1; e >= 0 && GetFinishPos(e) == 0; --e)
			{
				++streak;
			}
			return streak;
		}

		/// <summary>
		/// A chase bracket is under way and the player is still in contention.
		/// </summary>
		public bool IsInChase()
		{
			var season = new SeasonProgressViewModel(m_progress);
			return season.IsChaseActive() && player_row(season.GetPointsSortedStandings()).playoffPointEligible;
		}

		static bool is_player(SPParticipantStandingsDisplayRow row) { return row.participantId.value == SeasonProgress.PLAYER; }

		static SPParticipantStandingsDisplayRow player_row(SPParticipantStandingsDisplayRow[] rows) { return rows.First(is_player); }
	}
}
