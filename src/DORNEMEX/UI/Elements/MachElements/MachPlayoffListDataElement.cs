using System.Collections.Generic;
using System.Linq;
using DORNEMEX.GameState;
using DORNEMEX.Utility;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A card of the playoff grid: a round of the chase (the nth chase bracket) and its drivers, or,
	/// past the last round, the champion. A round that has begun lists the drivers who started it,
	/// by their chase score (playoff points and the round's points); a round to come, and the
	/// champion, list whom the chase standings put there now. Hidden scores leave the names.
	/// </summary>
	public class MachPlayoffListDataElement : IMachMenuButtonDisplayable
	{
		public readonly string title;
		public readonly List<string> drivers = new List<string>();
		int m_payload;

		public MachPlayoffListDataElement(int round, bool hide_scores, ISeasonProgress sp, ISeasonProgressViewModel spvm)
		{
			ISeasonInfo season = sp.GetSeasonInfo();
			List<int> chase_brackets = Enumerable.Range(0, season.seasonBracketList.Count).Where(b => season.seasonBracketList[b].isChase).ToList();
			List<SPParticipantStandingsDisplayRow> now = spvm.GetChaseSortedStandings().ToList();
			int current_bracket = season.seasonEventList[SeasonProgressUtil.GetValidCurrentEventIndex(sp)].seasonBracketIdx;

			if (round >= chase_brackets.Count)
			{
				title = "CHAMPION";
				add_drivers(now.Take(1), hide_scores, r => r.playoffPoints);
				return;
			}
			int bracket = chase_brackets[round];
			int size = season.seasonBracketList[bracket].numChaseDrivers;
			title = "ROUND " + (round + 1) + ": " + size + " DRIVERS";
			if (bracket > current_bracket)
			{
				add_drivers(now.Take(size), hide_scores, r => r.playoffPoints);
				return;
			}

			int first_event = season.seasonEventList.FindIndex(e => e.seasonBracketIdx == bracket);
			var round_points = new Dictionary<ParticipantId, int>();
			for (int e = first_event; e < sp.GetCurrentEventIdx() && season.seasonEventList[e].seasonBracketIdx == bracket; ++e)
			{
				foreach (SPParticipantResultDisplayRow result in spvm.GetEventResults(e))
				{
					round_points.TryGetValue(result.participantId, out int points);
					round_points[result.participantId] = points + result.pointsThisEvent;
				}
			}
			System.Func<SPParticipantStandingsDisplayRow, int> score = r => r.playoffPoints + round_points.GetValueOrDefault(r.participantId);
			IEnumerable<SPParticipantStandingsDisplayRow> started = standings_at(sp, first_event).Take(size)
				.Select(s => now.Find(r => r.participantId == s.participantId));
			add_drivers(started.OrderByDescending(score).ThenBy(r => now.IndexOf(r)), hide_scores, score);
		}

		public string GetId() { return title; }
		public string GetLabel() { return title; }
		public void SetPayload(int payload) { m_payload = payload; }

		void add_drivers(IEnumerable<SPParticipantStandingsDisplayRow> rows, bool hide_scores, System.Func<SPParticipantStandingsDisplayRow, int> score)
		{
			foreach (SPParticipantStandingsDisplayRow r in rows)
			{
				drivers.Add(hide_scores ? r.driverName : r.driverName + "  " + score(r));
			}
		}

		/// <summary>
		/// The chase standings as they stood before the event: those in contention first.
		/// </summary>
		static SPParticipantStandingsDisplayRow[] standings_at(ISeasonProgress sp, int event_idx)
		{
			SeasonProgress progress = (SeasonProgress)sp;
			var before = new SeasonProgress { league = progress.league, participants = progress.participants, finishes = progress.finishes.GetRange(0, event_idx) };
			return new SeasonProgressViewModel(before).GetChaseSortedStandings();
		}
	}
}
