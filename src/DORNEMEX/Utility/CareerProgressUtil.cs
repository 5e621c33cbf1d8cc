using DORNEMEX.GameState;

namespace DORNEMEX.Utility
{
	/// <summary>
	/// The career's series the player can look at: those the player drives in, and with
	/// include_hot_seat the series of the guest drive taken.
	/// </summary>
	public static class CareerProgressUtil
	{
		/// <summary>
		/// The series itself when valid, else the first valid one after it.
		/// </summary>
		public static LeagueType ValidateSeries(LeagueType series, bool include_hot_seat)
		{
			return is_valid(series, include_hot_seat) ? series : GetNextValidSeries(series, include_hot_seat);
		}

		/// <summary>
		/// The next valid series after this one, from TRUCK back to CUP; the series itself when
		/// no other is valid.
		/// </summary>
		public static LeagueType GetNextValidSeries(LeagueType series, bool include_hot_seat)
		{
			int count = (int)LeagueType.MAX;
			for (int i = 1; i <= count; ++i)
			{
				LeagueType next = (LeagueType)(((int)series + i) % count);
				if (is_valid(next, include_hot_seat))
				{
					return next;
				}
			}
			return series;
		}

		static bool is_valid(LeagueType series, bool include_hot_seat)
		{
			ICareerPlayerState player = GSProxy.gameState.GetCareerProgress().GetCareerPlayerState();
			return player.PlayerIsInLeague(series) || include_hot_seat && player.PlayerIsInHotSeatLeague() && player.GetHotSeatLeague() == series;
		}
	}
}
