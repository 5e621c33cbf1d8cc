/*
 * Holds the game data's tweets and team messages. Each TweetInfo carries its text, its persona and
 * the conditions under which it is shown, with defaults that leave each condition unchecked.
 * TweetList gives index access to a loaded TweetResourceList's entries, seen as ITweetInfo.
 */
using System.Collections.Generic;

namespace DORNEMEX
{
	/// <summary>
	/// A tweet or a team message, with the conditions under which the career shows it. A
	/// condition left at its unset value (-1, 0, false, LeagueType.MAX, no team) is not checked.
	/// </summary>
	public interface ITweetInfo
	{
		int id { get; }
		int priority { get; }
		bool isTweet { get; }
		string message { get; }
		string videoName { get; }
		PersonaId personaId { get; }
		/// <summary>
		/// The one member that changes an entry, so a persona can be set on a tweet held only as
		/// ITweetInfo.
		/// </summary>
		void SetPersonaId(PersonaId id);
		LeagueType league { get; }
		TeamId teamId { get; }
		bool isHotSeat { get; }
		int seasonCount { get; }
		bool isSeasonFinished { get; }
		bool isPostSeason { get; }
		int seasonStanding { get; }
		int maxSeasonStanding { get; }
		long fansRequired { get; }
		int careerEarnings { get; }
		int lifetimeWins { get; }
		int numberOfRaces { get; }
		int numberOfWins { get; }
		int winsInARow { get; }
		/// <summary>
		/// An int rather than a bool, so that its unset value, -1, stands apart from any set value.
		/// </summary>
		int didWin { get; }
		bool gotTop5 { get; }
		bool gotTop10 { get; }
		bool gotTop20 { get; }
		float closeWinFactor { get; }
		float closeLossFactor { get; }
		int incidentCount { get; }
		bool incidentWithCheck { get; }
		int rivalCount { get; }
		int rivalLevel { get; }
		int slumpFactor { get; }
		int streakFactor { get; }
		int teamRanking { get; }
		bool gainedMomentum { get; }
		bool joinedNewTeam { get; }
		bool isInChase { get; }
	}

	public class TweetInfo : ITweetInfo
	{
		public int id { get; set; }
		public int priority { get; set; }
		/// <summary>
		/// Defaults to true: an entry is a tweet unless the data marks it otherwise.
		/// </summary>
		public bool isTweet { get; set; } = true;
		public string message { get; set; }
		public string videoName { get; set; }
		public PersonaId personaId { get; set; }
		public void SetPersonaId(PersonaId id) { personaId = id; }
		/// <summary>
		/// MAX and NONE_TEAM_ID are the unset values, so an entry that gives no league or team is
		/// limited by neither.
		/// </summary>
		public LeagueType league { get; set; } = LeagueType.MAX;
		public TeamId teamId { get; set; } = TeamId.NONE_TEAM_ID;
		public bool isHotSeat { get; set; }
		/// <summary>
		/// Conditions starting at -1 are unchecked until the data sets them; those without an
		/// initializer are unchecked at 0 or false.
		/// </summary>
		public int seasonCount { get; set; } = -1;
		public bool isSeasonFinished { get; set; }
		public bool isPostSeason { get; set; }
		public int seasonStanding { get; set; } = -1;
		public int maxSeasonStanding { get; set; } = -1;
		public long fansRequired { get; set; }
		public int careerEarnings { get; set; }
		public int lifetimeWins { get; set; }
		public int numberOfRaces { get; set; }
		public int numberOfWins { get; set; }
		public int winsInARow { get; set; }
		public int didWin { get; set; } = -1;
		public bool gotTop5 { get; set; }
		public bool gotTop10 { get; set; }
		public bool gotTop20 { get; set; }
		public float closeWinFactor { get; set; } = -1f;
		public float closeLossFactor { get; set; } = -1f;
		public int incidentCount { get; set; } = -1;
		public bool incidentWithCheck { get; set; }
		public int rivalCount { get; set; } = -1;
		public int rivalLevel { get; set; } = -1;
		public int slumpFactor { get; set; } = -1;
		public int streakFactor { get; set; } = -1;
		public int teamRanking { get; set; }
		public bool gainedMomentum { get; set; }
		public bool joinedNewTeam { get; set; }
		public bool isInChase { get; set; }
	}

	/// <summary>
	/// A list asset of the game data.
	/// </summary>
	public class ResourceList<T, TI> where T : TI
	{
		/// <summary>
		/// Starts as an empty list, so an asset that names no entries gives a Count of 0.
		/// </summary>
		public List<T> list { get; set; } = new List<T>();
	}

	/// <summary>
	/// The tweets of the game data.
	/// </summary>
	public class TweetList
	{
		/// <summary>
		/// The asset itself, not a copy, so changes to its list show through Count and the indexer.
		/// </summary>
		readonly TweetResourceList m_resource;

		public TweetList(TweetResourceList resource) { m_resource = resource; }

		public int Count { get { return m_resource.list.Count; } }

		/// <summary>
		/// An index outside 0 to Count - 1 throws, as List's indexer does.
		/// </summary>
		public ITweetInfo this[int i] { get { return m_resource.list[i]; } }
	}
}
