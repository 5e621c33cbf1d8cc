using System.Collections.Generic;
using System.Linq;

namespace DORNEMEX.GameState
{
	public partial interface ICareerProgress
	{
		int CalcTotalWins();
		int GetCurrentSeasonCount(LeagueType league);
		int GetRecentIncidentCount();
		PersonaId GetRandomRecentIncidentWith();
		bool HadAnIncidentWith(PersonaId persona);
		int GetRivalCountAtAngerLevel(int anger_level, LeagueType league);
		int GetRivalCountByAngerLevel(int anger_level, LeagueType league);
		int GetRivalCountByAngerLevelInAnyLeague(int anger_level);
	}

	public partial interface ICareerPlayerState
	{
		TeamDisplay GetJoinedTeamByLeagueInRecentSeason(LeagueType league);
		float GetRecentPosUpRaceTimeDelta();
		float GetRecentPosDownRaceTimeDelta();
	}

	/// <summary>
	/// What the career's news feed asks of the career, from what the career keeps: the season of
	/// each series under way, with its finishing orders. A race keeps no incidents and makes no
	/// rivals, so those members answer from an empty record: no incidents, no rivals.
	/// </summary>
	public partial class CareerProgress
	{
		/// <summary>
		/// The player's wins in the seasons the career holds: each series' current season, as
		/// earlier seasons are not kept.
		/// </summary>
		public int CalcTotalWins()
		{
			return seasons.Sum(s => s.finishes.Count(f => f.Count > 0 && f[0] == SeasonProgress.PLAYER));
		}

		/// <summary>
		/// Every series starts a season with each season of the career, so a series' count is the
		/// career's once the career holds a season of it; 0 before.
		/// </summary>
		public int GetCurrentSeasonCount(LeagueType league) { return seasons.Exists(s => s.league == league) ? seasonCount : 0; }

		public int GetRecentIncidentCount() { return 0; }

		/// <summary>
		/// No one: there is no recent incident.
		/// </summary>
		public PersonaId GetRandomRecentIncidentWith() { return PersonaId.INVALID_PERSONA_ID; }

		public bool HadAnIncidentWith(PersonaId persona) { return false; }

		public int GetRivalCountAtAngerLevel(int anger_level, LeagueType league) { return 0; }

		public int GetRivalCountByAngerLevel(int anger_level, LeagueType league) { return 0; }

		public int GetRivalCountByAngerLevelInAnyLeague(int anger_level) { return 0; }
	}

	public partial class CareerPlayerState
	{
		// The gaps at the finish of the player's last race, in seconds; -1 for none.
		public float recentPosUpRaceTimeDelta = -1f;
		public float recentPosDownRaceTimeDelta = -1f;

		// The contracts of the season last finished.
		public List<JoinedTeam> recentSeasonTeams = new List<JoinedTeam>();

		/// <summary>
		/// The team the player drove for in the series last season; null when none.
		/// </summary>
		public TeamDisplay GetJoinedTeamByLeagueInRecentSeason(LeagueType league)
		{
			JoinedTeam joined = recentSeasonTeams.Find(j => j.league == league);
			return joined == null ? null : find_team(league, joined.teamId);
		}

		/// <summary>
		/// The seconds between the player and the car just ahead at the finish of the player's
		/// last race; -1 when none was ahead, or before a race.
		/// </summary>
		public float GetRecentPosUpRaceTimeDelta() { return recentPosUpRaceTimeDelta; }

		/// <summary>
		/// The same to the car just behind; -1 when none was behind.
		/// </summary>
		public float GetRecentPosDownRaceTimeDelta() { return recentPosDownRaceTimeDelta; }
	}
}
