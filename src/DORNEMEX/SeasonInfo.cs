using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace DORNEMEX
{
	public interface ISeasonBracket
	{
		bool isChase { get; }
		int numChaseDrivers { get; }
	}

	/// <summary>
	/// A run of the season's races: the regular season, or a round of the chase with the drivers
	/// that are still in it.
	/// </summary>
	public class SeasonBracket : ISeasonBracket
	{
		public bool isChase { get; set; }
		public int numChaseDrivers { get; set; }
	}

	/// <summary>
	/// Month (1-based) and day.
	/// </summary>
	public class SeasonDate
	{
		public int month { get; set; }
		public int day { get; set; }
	}

	public class SeasonEvent
	{
		[JsonIgnore] public IEventInfo eventInfo;
		[JsonInclude] public EventId eventId;
		[JsonInclude] public int seasonBracketIdx;
		[JsonInclude] public SeasonDate date;
	}

	public interface ISeasonInfo
	{
		string seasonName { get; }
		List<SeasonEvent> seasonEventList { get; }
		List<SeasonBracket> seasonBracketList { get; }
		bool hasChase { get; }
	}

	public class SeasonInfo : ISeasonInfo
	{
		public SeasonId id { get; set; }
		public string seasonName { get; set; }
		public List<SeasonEvent> seasonEventList { get; set; }
		public List<SeasonBracket> seasonBracketList { get; set; }
		/// <summary>
		/// The points for each place, the first for a win; places past the table score its last.
		/// </summary>
		public List<int> pointsByPlace { get; set; }
		/// <summary>
		/// What a win in the regular bracket adds to the playoff points.
		/// </summary>
		public int playoffPointsPerWin { get; set; }
		[JsonIgnore] public bool hasChase { get { return seasonBracketList.Exists(b => b.isChase); } }
	}
}
