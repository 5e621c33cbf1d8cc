using UnityEngine;

namespace DORNEMEX.GameState
{
	public enum CareerProgressState
	{
		DEACTIVATED,
		WAITING_FOR_SEASON_START,
		PRE_SEASON,
		PRE_EVENT,
		READY_TO_RACE,
		POST_RACE,
		POST_EVENT,
		MOMENTUM_AWARD,
		POST_SEASON,
	}

	/// <summary>
	/// A day of the career's week: the event raced that day, if any, and its series.
	/// </summary>
	public class CalendarDay
	{
		public LeagueType eventsLeague = LeagueType.MAX;
		public bool isHotSeat;
		public IEventInfo todaysEvent;
	}

	/// <summary>
	/// Whether a team of another series has asked for the player this week.
	/// </summary>
	public class OfferDisplay
	{
		public bool hasOffer;
		public int weekNumber;
	}

	public enum HotSeatOfferType
	{
		HST_OFFER,
		HST_RESULT,
	}

	/// <summary>
	/// A guest drive in another series: the offer, or how it went.
	/// </summary>
	public class HotSeatOfferDisplay
	{
		public HotSeatOfferType offerType;
		public ILeagueInfo leagueInfo;
		public Sprite teamLogo;
		public int teamRating;
		public int carNumber;
		public string trackName;
		public DayOfWeek weekDay;
		public int finishPosGoal;
		public int payout;
		public bool success;
		public int fanFinish;
		public long moneyFinish;
	}

	/// <summary>
	/// The guest drive the player has taken: the team, and the finish it asks for.
	/// </summary>
	public class HotSeatDisplay
	{
		public TeamDisplay team;
		// 0-based, as the goal's description counts.
		public int finishPosGoal;
		public int payout;
	}

	/// <summary>
	/// One goal of an incentive contract: a finish at finishPos or better (0 for a win), and how
	/// often it was done.
	/// </summary>
	public class IncentiveGoal
	{
		public string goalDescription;
		public int finishPos;
		public int numberOfRaces;
		public int successes;
	}

	public class IncentiveGoalResult
	{
		public IncentiveGoal initialGoal;
		public IncentiveGoal currentGoal;
	}

	/// <summary>
	/// An incentive contract: goals over a number of races, and its payout when they are met.
	/// </summary>
	public class IncentiveDisplay
	{
		public IncentiveId id;
		public TeamDisplay team;
		public IncentiveGoal[] goals;
		public int numberOfRaces;
		public int numberOfRacesCompleted;
		public int payout;
	}

	public class IncentiveOfferDisplay
	{
		public Sprite teamLogo;
		public IncentiveDisplay easyIncentive;
		public IncentiveDisplay mediumIncentive;
		public IncentiveDisplay hardIncentive;
		public int currentStandingsPos;
		public bool canUpgradePayout;
		public int nextUpgradeStandingsPos;
	}

	/// <summary>
	/// How an incentive contract stands after a race, and whether it is over.
	/// </summary>
	public class IncentiveResultDisplay
	{
		public IncentiveId id;
		public Sprite teamLogo;
		public IncentiveGoalResult[] goals;
		public int numberOfRaces;
		public int initialNumberOfRacesCompleted;
		public int currentNumberOfRacesCompleted;
		public int payout;
		public bool complete;
		public bool success;
		public int fanFinish;
		public long moneyFinish;
	}

	/// <summary>
	/// A day's race the player was not in: who won it.
	/// </summary>
	public class SimResultDisplay
	{
		public ILeagueInfo league;
		public SeasonEvent seasonEvent;
		public string winnerName;
		public Sprite winnerNumberImg;
	}
}
