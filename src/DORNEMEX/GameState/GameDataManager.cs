using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace DORNEMEX.GameState
{
	/// <summary>
	/// A set of events an online lobby can race: either one of them picked by the host
	/// (lockToSingleEvent), or the set as a whole, described.
	/// </summary>
	public class MultiplayerEventSet
	{
		public EventSetId id;
		public string name;
		public string description;
		public bool lockToSingleEvent;
		public List<EventId> eventIds = new List<EventId>();
		[System.Text.Json.Serialization.JsonIgnore] public IEventInfo[] eventList;
	}

	/// <summary>
	/// A series' data for online play.
	/// </summary>
	public class MultiplayerLeagueData
	{
		public LeagueType leagueType;
		public MultiplayerEventSet[] multiplayerEventSets;
	}

	/// <summary>
	/// The online data of the series, from the "GameData/MultiplayerEventSets" resource; loaded on
	/// first use.
	/// </summary>
	public static class GameDataManager
	{
		static List<MultiplayerLeagueData> s_leagues;

		/// <summary>
		/// The current series' data.
		/// </summary>
		public static MultiplayerLeagueData GetLeagueData()
		{
			return GetLeagueData(LeagueManager.Instance.GetCurrentLeagueInfo().leagueType);
		}

		public static MultiplayerLeagueData GetLeagueData(LeagueType league)
		{
			if (s_leagues == null)
			{
				s_leagues = JsonSerializer.Deserialize<List<MultiplayerLeagueData>>(Resources.Load<TextAsset>("GameData/MultiplayerEventSets").text, GameDataProvider.OPTIONS);
				foreach (MultiplayerLeagueData data in s_leagues)
				{
					foreach (MultiplayerEventSet set in data.multiplayerEventSets)
					{
						set.eventList = set.eventIds.ConvertAll(id => EventListUtil.GetEventInfo(id)).ToArray();
					}
				}
			}
			return s_leagues.Find(l => l.leagueType == league);
		}
	}
}
