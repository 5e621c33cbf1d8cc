using System.Collections;
using System.Collections.Generic;

namespace DORNEMEX.GameState
{
	public partial interface ICareerProgress
	{
		List<TeamDisplay> GetAvailableTeams(LeagueType league);
		ICareerPlayerState GetCareerPlayerState();
		int GetCurrentSeasonCount();
		CareerProgressState GetCurrentState();
		int GetCurrentWeek();
		DayOfWeek GetCurrentDay();
		CalendarDay[] GetNextWeeksSchedule();
		LeagueType GetLeagueTypeForNextEvent();
		bool IsPlayerInRace();
		IEnumerator NotifyPreSeasonComplete();
		IEnumerator NotifyReadyToRace();
		IEnumerator NotifyEventComplete();
		IEnumerator SimRace();
		ISeasonProgress GetSeasonProgressByLeague(LeagueType league);
		ISeasonProgressViewModel GetSeasonProgressViewModelByLeague(LeagueType league);
		ISeasonProgressPlayerViewModel GetSeasonProgressPlayerViewModelByLeague(LeagueType league);
		OfferDisplay GetOffer();
		HotSeatOfferDisplay GetHotSeatOffer();
		HotSeatOfferDisplay GetHotSeatResult();
		IncentiveOfferDisplay GetIncentiveOffer();
		IncentiveResultDisplay GetIncentiveResult();
		SimResultDisplay GetSimResult();
	}

	public partial interface ICareerPlayerState
	{
		int GetFans();
		int GetMoney();
		bool HasMomentum();
		bool JustGainedMomentum();
		int GetPlayerRank(LeagueType league);
		List<TeamDisplay> GetJoinedTeams();
		TeamDisplay GetJoinedTeamByLeague(LeagueType league);
		HotSeatDisplay GetActiveHotSeat();
		IncentiveDisplay GetCurrentIncentive(LeagueType league);
		void AcceptIncentiveContract(IncentiveId id, LeagueType league);
		bool PlayerIsInLeague(LeagueType league);
		bool PlayerIsInHotSeatLeague();
		LeagueType GetHotSeatLeague();
	}

	/// <summary>
	/// A team the player drives for: the team, and the car the player took in it.
	/// </summary>
	public class JoinedTeam
	{
		public TeamId teamId;
		public LeagueType league;
		public PersonaId driver;
		public CarAppearanceId appearance;
	}

	public partial class CareerPlayerState : ICareerPlayerState
	{
		public int fans;
		public int money;
		public bool momentum;
		/// <summary>
		/// The player's standing in each series (CUP, XFINITY, TRUCK), in the stars of a team's
		/// ranking; a new career has it in the truck series only.
		/// </summary>
		public List<int> ranks = new List<int> { 0, 0, 2 };
		public List<JoinedTeam> joinedTeams = new List<JoinedTeam>();

		public int GetFans() { return fans; }

		public int GetMoney() { return money; }

		public bool HasMomentum() { return momentum; }

		public int GetPlayerRank(LeagueType league) { return ranks[(int)league]; }

		public List<TeamDisplay> GetJoinedTeams() { return joinedTeams.ConvertAll(j => find_team(j.league, j.teamId)); }

		/// <summary>
		/// Null when the player drives for no team in the series.
		/// </summary>
		public TeamDisplay GetJoinedTeamByLeague(LeagueType league)
		{
			JoinedTeam joined = joinedTeams.Find(j => j.league == league);
			return joined == null ? null : find_team(league, joined.teamId);
		}

		internal static TeamDisplay find_team(LeagueType league, TeamId id)
		{
			return GameDataProvider.loaded.leagues.Find(l => l.leagueType == league).teams.Find(t => t.id == id);
		}
	}

	/// <summary>
	/// The player's career: the seasons driven and what the player has earned.
	/// </summary>
	public partial class CareerProgress : ICareerProgress
	{
		public int seasonCount = 1;
		public CareerPlayerState playerState = new CareerPlayerState();

		/// <summary>
		/// The series' teams that want the player: those ranked no higher than the player's rank
		/// in the series.
		/// </summary>
		public List<TeamDisplay> GetAvailableTeams(LeagueType league)
		{
			int rank = playerState.GetPlayerRank(league);
			return GameDataProvider.loaded.leagues.Find(l => l.leagueType == league).teams.FindAll(t => t.ranking <= rank);
		}

		public ICareerPlayerState GetCareerPlayerState() { return playerState; }

		public int GetCurrentSeasonCount() { return seasonCount; }

		/// <summary>
		/// The career has started once the player drives for a team.
		/// </summary>
		public bool IsStarted() { return playerState.joinedTeams.Count > 0; }

		/// <summary>
		/// The player signs with the team in its series, in place of the team the player had there.
		/// </summary>
		public void JoinTeam(TeamDisplay team, PersonaId driver, CarAppearanceId appearance)
		{
			playerState.joinedTeams.RemoveAll(j => j.league == team.league);
			playerState.joinedTeams.Add(new JoinedTeam { teamId = team.id, league = team.league, driver = driver, appearance = appearance });
		}
	}
}
