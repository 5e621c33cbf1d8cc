using System.Collections.Generic;
using System.Linq;
using DORNEMEX.UI.Elements.MachElements;

namespace DORNEMEX.GameState
{
	/// <summary>
	/// The season's rules, worked out from the finishing orders. Each place scores the season's
	/// points for it, and a win in the regular bracket scores playoff points too. Standings go by
	/// points, then wins. When a bracket ends and a chase bracket begins, the drivers still in
	/// contention are cut to that bracket's number, in the order of the bracket that ended: points
	/// in the regular bracket, playoff points plus the bracket's own points in a chase bracket.
	/// </summary>
	public class SeasonProgressViewModel : ISeasonProgressViewModel
	{
		class Standing
		{
			public string id;
			public int points;
			public int wins;
			public int playoffPoints;
			public int bracketPoints;
		}

		readonly SeasonProgress m_progress;
		readonly SeasonInfo m_season;
		readonly Dictionary<string, Standing> m_standings = new Dictionary<string, Standing>();
		List<Standing> m_contenders;
		int m_bracket = -1;

		public SeasonProgressViewModel(SeasonProgress progress)
		{
			m_progress = progress;
			m_season = (SeasonInfo)progress.GetSeasonInfo();
			foreach (string id in progress.participants)
			{
				m_standings[id] = new Standing { id = id };
			}
			m_contenders = m_standings.Values.ToList();
			int raced = progress.finishes.Count;
			// The brackets begun: up to the next event's.
			int begun = System.Math.Min(raced + 1, m_season.seasonEventList.Count);
			for (int e = 0; e < begun; ++e)
			{
				int bracket = m_season.seasonEventList[e].seasonBracketIdx;
				if (bracket != m_bracket)
				{
					start_bracket(bracket);
				}
				if (e < raced)
				{
					score(progress.finishes[e]);
				}
			}
		}

		void start_bracket(int bracket)
		{
			if (m_bracket >= 0 && m_season.seasonBracketList[bracket].isChase)
			{
				m_contenders = in_bracket_order(m_contenders).Take(m_season.seasonBracketList[bracket].numChaseDrivers).ToList();
			}
			foreach (Standing s in m_standings.Values)
			{
				s.bracketPoints = 0;
			}
			m_bracket = bracket;
		}

		void score(List<string> finish_order)
		{
			bool is_chase = m_season.seasonBracketList[m_bracket].isChase;
			for (int place = 0; place < finish_order.Count; ++place)
			{
				Standing s;
				if (!m_standings.TryGetValue(finish_order[place], out s))
				{
					continue;
				}
				int points = points_for(place);
				s.points += points;
				s.bracketPoints += points;
				if (place == 0)
				{
					s.wins += 1;
					if (!is_chase)
					{
						s.playoffPoints += m_season.playoffPointsPerWin;
					}
				}
			}
		}

		int points_for(int place)
		{
			List<int> table = m_season.pointsByPlace;
			return table[System.Math.Min(place, table.Count - 1)];
		}

		bool is_chase_bracket() { return m_season.seasonBracketList[m_bracket].isChase; }

		/// <summary>
		/// What orders the drivers in the bracket under way.
		/// </summary>
		int bracket_score(Standing s) { return is_chase_bracket() ? s.playoffPoints + s.bracketPoints : s.points; }

		IEnumerable<Standing> in_points_order(IEnumerable<Standing> standings)
		{
			return standings.OrderByDescending(s => s.points).ThenByDescending(s => s.wins);
		}

		IEnumerable<Standing> in_bracket_order(IEnumerable<Standing> standings)
		{
			return standings.OrderByDescending(bracket_score).ThenByDescending(s => s.points).ThenByDescending(s => s.wins);
		}

		/// <summary>
		/// How many the next chase bracket takes; 0 when no chase bracket follows.
		/// </summary>
		int next_cut()
		{
			int next = m_bracket + 1;
			return next < m_season.seasonBracketList.Count && m_season.seasonBracketList[next].isChase ? m_season.seasonBracketList[next].numChaseDrivers : 0;
		}

		public bool IsChaseActive() { return is_chase_bracket(); }

		public SPParticipantResultDisplayRow[] GetEventResults(int event_idx)
		{
			List<string> order = m_progress.finishes[event_idx];
			return order.Select((id, place) => new SPParticipantResultDisplayRow
			{
				participantId = new ParticipantId(id),
				driverName = driver_name(id),
				driverNumberImg = PersonaAssetWarehouse.GetCarNumberImageByPersonaId(persona_id(id)),
				finishPos = place,
				pointsThisEvent = points_for(place),
			}).ToArray();
		}

		public SPParticipantStandingsDisplayRow[] GetPointsSortedStandings() { return standings_rows(in_points_order(m_standings.Values)); }

		/// <summary>
		/// The drivers in contention in the order of the bracket under way, then the others.
		/// </summary>
		public SPParticipantStandingsDisplayRow[] GetChaseSortedStandings()
		{
			return standings_rows(in_bracket_order(m_contenders).Concat(in_points_order(m_standings.Values.Except(m_contenders))));
		}

		public SPParticipantCriteriaNeededDisplayRow[] GetCurrentNeedPointsList() { return needs().OrderBy(n => n.pointsNeeded).ToArray(); }

		public SPParticipantCriteriaNeededDisplayRow[] GetCurrentNeedWinsList() { return needs().OrderBy(n => n.winsNeeded).ToArray(); }

		/// <summary>
		/// For each driver in contention below the next cut: the points to pass the last driver
		/// above it, and the wins that take (a win scores the most points).
		/// </summary>
		IEnumerable<SPParticipantCriteriaNeededDisplayRow> needs()
		{
			int cut = next_cut();
			List<Standing> order = in_bracket_order(m_contenders).ToList();
			if (cut == 0 || order.Count <= cut)
			{
				return new SPParticipantCriteriaNeededDisplayRow[0];
			}
			int line = bracket_score(order[cut - 1]);
			int win_points = points_for(0);
			return order.Skip(cut).Select(s => new SPParticipantCriteriaNeededDisplayRow
			{
				participantId = new ParticipantId(s.id),
				driverName = driver_name(s.id),
				driverNumberImg = PersonaAssetWarehouse.GetCarNumberImageByPersonaId(persona_id(s.id)),
				pointsNeeded = line - bracket_score(s) + 1,
				winsNeeded = (line - bracket_score(s) + win_points) / win_points,
			});
		}

		SPParticipantStandingsDisplayRow[] standings_rows(IEnumerable<Standing> order)
		{
			List<Standing> by_points = in_points_order(m_standings.Values).ToList();
			List<Standing> by_bracket = in_bracket_order(m_contenders).ToList();
			return order.Select(s => new SPParticipantStandingsDisplayRow
			{
				participantId = new ParticipantId(s.id),
				driverName = driver_name(s.id),
				driverNumberImg = PersonaAssetWarehouse.GetCarNumberImageByPersonaId(persona_id(s.id)),
				pointsPos = by_points.IndexOf(s),
				bracketPos = by_bracket.IndexOf(s),
				championshipPoints = s.points,
				winTotal = s.wins,
				playoffPoints = s.playoffPoints,
				playoffPointEligible = m_contenders.Contains(s),
			}).ToArray();
		}

		static PersonaId persona_id(string id)
		{
			return id == SeasonProgress.PLAYER ? GSProxy.gameState.GetSelectedDrivers()[0].base_persona_id : new PersonaId(id);
		}

		static string driver_name(string id)
		{
			return id == SeasonProgress.PLAYER ? GSProxy.GetPlayerName(0) : GameDataProvider.loaded.GetPersona(new PersonaId(id)).driverName;
		}
	}

	public partial class SeasonProgressPlayerViewModel : ISeasonProgressPlayerViewModel
	{
		readonly SeasonProgress m_progress;

		public SeasonProgressPlayerViewModel(SeasonProgress progress) { m_progress = progress; }

		/// <summary>
		/// 0-based; -1 when the event was not raced or the player had no finish.
		/// </summary>
		public int GetFinishPos(int event_idx)
		{
			return event_idx < m_progress.finishes.Count ? m_progress.finishes[event_idx].IndexOf(SeasonProgress.PLAYER) : -1;
		}
	}
}
