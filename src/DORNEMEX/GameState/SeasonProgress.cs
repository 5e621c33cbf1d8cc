using System.Collections.Generic;
using DORNEMEX.UI.Elements.MachElements;

namespace DORNEMEX.GameState
{
	public interface ISeasonProgress
	{
		ISeasonInfo GetSeasonInfo();
		ParticipantId GetPlayerParticipantId();
		bool IsSeasonFinished();
		int GetCurrentEventIdx();
	}

	public interface ISeasonProgressViewModel
	{
		SPParticipantResultDisplayRow[] GetEventResults(int event_idx);
		SPParticipantStandingsDisplayRow[] GetPointsSortedStandings();
		SPParticipantStandingsDisplayRow[] GetChaseSortedStandings();
		SPParticipantCriteriaNeededDisplayRow[] GetCurrentNeedPointsList();
		SPParticipantCriteriaNeededDisplayRow[] GetCurrentNeedWinsList();
		bool IsChaseActive();
	}

	public partial interface ISeasonProgressPlayerViewModel
	{
		int GetFinishPos(int event_idx);
	}

	/// <summary>
	/// A series' season as far as it has been raced: its drivers (the player and the series'
	/// drivers) and each raced event's finishing order.
	/// </summary>
	public class SeasonProgress : ISeasonProgress
	{
		public const string PLAYER = "PLAYER";

		public LeagueType league;
		public List<string> participants = new List<string>();
		public List<List<string>> finishes = new List<List<string>>();

		public static SeasonProgress Start(LeagueType league)
		{
			var progress = new SeasonProgress { league = league };
			progress.participants.Add(PLAYER);
			progress.participants.AddRange(league_info(league).personas.ConvertAll(p => p.id.value));
			return progress;
		}

		public ISeasonInfo GetSeasonInfo() { return league_info(league).season; }

		public ParticipantId GetPlayerParticipantId() { return new ParticipantId(PLAYER); }

		/// <summary>
		/// The season's drivers but the player.
		/// </summary>
		public List<PersonaId> GetDrivers() { return participants.FindAll(p => p != PLAYER).ConvertAll(p => new PersonaId(p)); }

		public bool IsSeasonFinished() { return finishes.Count >= GetSeasonInfo().seasonEventList.Count; }

		/// <summary>
		/// The next event to race; the event count once the season is finished.
		/// </summary>
		public int GetCurrentEventIdx() { return finishes.Count; }

		/// <summary>
		/// The current event's finishing order: player 0's car is the player.
		/// </summary>
		public void AddEventResults(DORNEMEX.Game.RaceResultsHandler results)
		{
			finishes.Add(results.GetFinishOrder().ConvertAll(f => f.player == 0 ? PLAYER : f.driver.value));
		}

		static LeagueInfo league_info(LeagueType league) { return GameDataProvider.loaded.leagues.Find(l => l.leagueType == league); }
	}
}
