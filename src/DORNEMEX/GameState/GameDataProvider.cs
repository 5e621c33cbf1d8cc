using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;
using DORNEMEX.Types;
using UnityEngine;

namespace DORNEMEX.GameState
{
	/// <summary>
	/// The game data of the "GameData" resources: series with their drivers, teams and seasons,
	/// tracks, events, tweets and challenge scenarios. Loaded once, at start-up.
	/// </summary>
	public class GameDataProvider
	{
		public static GameDataProvider loaded;

		public static readonly JsonSerializerOptions OPTIONS = new JsonSerializerOptions
		{
			IncludeFields = true,
			Converters = { new JsonStringEnumConverter(), new BaseIdTypeJsonConverter() },
		};

		public List<LeagueInfo> leagues;
		public ITrackList trackList;
		public List<EventInfo> eventList;
		public TweetList tweetList;
		public List<DORNEMEXScenario> scenarioList;

		public static void Load()
		{
			var tracks = load<List<TrackInfo>>("Tracks");
			var data = new GameDataProvider
			{
				leagues = load<List<LeagueInfo>>("Leagues"),
				trackList = new TrackList(tracks),
				eventList = load<List<EventInfo>>("Events"),
				tweetList = new TweetList(load<TweetResourceList>("Tweets")),
				scenarioList = load<List<DORNEMEXScenario>>("Scenarios"),
			};
			foreach (EventInfo e in data.eventList)
			{
				e.track = data.trackList.GetById(e.trackId);
			}
			foreach (LeagueInfo league in data.leagues)
			{
				foreach (SeasonEvent e in league.season.seasonEventList)
				{
					e.eventInfo = data.eventList.Find(x => x.id == e.eventId);
				}
				foreach (TeamDisplay team in league.teams)
				{
					team.league = league.leagueType;
					team.members = team.memberIds.ConvertAll(id => (IPersona)league.personas.Find(p => p.id == id));
				}
			}
			loaded = data;
		}

		public Persona GetPersona(PersonaId id)
		{
			foreach (LeagueInfo league in leagues)
			{
				Persona persona = league.personas.Find(p => p.id == id);
				if (persona != null)
				{
					return persona;
				}
			}
			return null;
		}

		static T load<T>(string name)
		{
			return JsonSerializer.Deserialize<T>(Resources.Load<TextAsset>("GameData/" + name).text, OPTIONS);
		}
	}
}
