using System.Collections.Generic;
using DORNEMEX.GameState;

namespace DORNEMEX.Types
{
	/// <summary>
	/// The leaderboards one can look at, in a fixed cycle, and the one looked at now. For each
	/// timeframe: races and wins over all series and tracks (series MAX), then the fastest lap of
	/// each series at each track.
	/// </summary>
	public class LeaderboardSearchParams
	{
		public enum LeaderboardType
		{
			RACES,
			WINS,
			FASTESTLAP,
			MAX
		}

		public class LeaderboardTypeInfo
		{
			public string displayText;
		}

		struct Option
		{
			public LeaderboardType type;
			public LeaderboardHelper.Kind kind;
			public LeagueType series;
			public TrackId track;
		}

		static readonly LeagueType[] SERIES = { LeagueType.CUP, LeagueType.XFINITY, LeagueType.TRUCK };

		readonly List<Option> m_options = new List<Option>();
		int m_current;

		public LeaderboardSearchParams()
		{
			var tracks = new List<TrackId>();
			foreach (EventInfo e in GSProxy.gameState.GetGameDataProvider().eventList)
			{
				if (!tracks.Contains(e.track.id))
				{
					tracks.Add(e.track.id);
				}
			}
			foreach (LeaderboardHelper.Kind kind in new[] { LeaderboardHelper.Kind.Daily, LeaderboardHelper.Kind.Weekly, LeaderboardHelper.Kind.Monthly, LeaderboardHelper.Kind.AllTime })
			{
				foreach (LeaderboardType type in new[] { LeaderboardType.RACES, LeaderboardType.WINS })
				{
					m_options.Add(new Option { type = type, kind = kind, series = LeagueType.MAX });
				}
				foreach (LeagueType series in SERIES)
				{
					foreach (TrackId track in tracks)
					{
						m_options.Add(new Option { type = LeaderboardType.FASTESTLAP, kind = kind, series = series, track = track });
					}
				}
			}
		}

		public static LeaderboardTypeInfo GetLeaderboardTypeInfo(LeaderboardType type)
		{
			switch (type)
			{
				case LeaderboardType.RACES: return new LeaderboardTypeInfo { displayText = "Races Completed" };
				case LeaderboardType.WINS: return new LeaderboardTypeInfo { displayText = "Wins" };
				case LeaderboardType.FASTESTLAP: return new LeaderboardTypeInfo { displayText = "Best Lap" };
				default: return new LeaderboardTypeInfo { displayText = "" };
			}
		}

		/// <summary>
		/// The option with these values; the current one stays when there is none.
		/// </summary>
		public void SetSearch(LeaderboardType type, LeaderboardHelper.Kind kind, LeagueType series, TrackId track)
		{
			int idx = m_options.FindIndex(o => o.type == type && o.kind == kind && o.series == series && o.track == track);
			if (idx >= 0)
			{
				m_current = idx;
			}
		}

		public void IncrementSearch() { m_current = (m_current + 1) % m_options.Count; }

		public void DecrementSearch() { m_current = (m_current + m_options.Count - 1) % m_options.Count; }

		public int GetOptionsCount() { return m_options.Count; }

		/// <summary>
		/// The current option's place in the cycle, from 1.
		/// </summary>
		public int GetCurrentPageCount() { return m_current + 1; }

		public LeaderboardType GetLeaderBoardType() { return m_options[m_current].type; }

		public LeaderboardHelper.Kind GetTimeFrame() { return m_options[m_current].kind; }

		public LeagueType GetSeries() { return m_options[m_current].series; }

		/// <summary>
		/// Null for the boards over all tracks.
		/// </summary>
		public TrackId GetTrackId() { return m_options[m_current].track; }
	}
}
