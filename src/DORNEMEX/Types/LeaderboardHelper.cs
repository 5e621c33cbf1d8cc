namespace DORNEMEX.Types
{
	/// <summary>
	/// The names of the online leaderboards: one per board type, track (or all tracks), series,
	/// physics mode, and driver (or every driver, for the global boards).
	/// </summary>
	public static class LeaderboardHelper
	{
		/// <summary>
		/// The timeframe a board counts.
		/// </summary>
		public enum Kind
		{
			Daily,
			Weekly,
			Monthly,
			AllTime
		}

		public enum SimulationMode
		{
			NoStability,
			SimulationStability
		}

		public static string GetBestLapTimeName(TrackId track, LeagueType series, SimulationMode mode, PersonaId persona)
		{
			return make_name("BESTLAP", track, series, mode, persona);
		}

		public static string GetRacesCompletedName(TrackId track, LeagueType series, SimulationMode mode, PersonaId persona)
		{
			return make_name("RACES", track, series, mode, persona);
		}

		public static string GetWinsName(TrackId track, LeagueType series, SimulationMode mode, PersonaId persona)
		{
			return make_name("WINS", track, series, mode, persona);
		}

		public static string GetKindPublicString(Kind kind)
		{
			switch (kind)
			{
				case Kind.Daily: return "Today";
				case Kind.Weekly: return "This Week";
				case Kind.Monthly: return "This Month";
				default: return "All Time";
			}
		}

		/// <summary>
		/// How far back a timeframe counts, in days; 0 for all time.
		/// </summary>
		public static int GetKindDays(Kind kind)
		{
			switch (kind)
			{
				case Kind.Daily: return 1;
				case Kind.Weekly: return 7;
				case Kind.Monthly: return 30;
				default: return 0;
			}
		}

		static string make_name(string board, TrackId track, LeagueType series, SimulationMode mode, PersonaId persona)
		{
			return board + "_" + series + "_" + (track == null ? "ALL" : track.value) + "_" + mode + "_" + (persona == null ? "GLOBAL" : persona.value);
		}
	}
}
