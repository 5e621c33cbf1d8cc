/*
 * Reads JSON text assets under "GameData/" into one provider and publishes it through a static
 * field only after every cross-reference is wired. Load deserializes each resource, then links
 * events to tracks, season events to events, and teams to their series and personas. It assigns
 * loaded last, so readers of it never see a half-linked set. Upgrades use a second options set
 * whose resolver swaps each object's JSON properties for its private [SerializeField] fields.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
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
		/// <summary>
		/// Null until Load has run; the rest of the game reaches the data through it.
		/// </summary>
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
		public UpgradeList upgradeList;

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
				upgradeList = new UpgradeList(load_asset<UpgradeResourceList>("Upgrades")),
			};
			foreach (EventInfo e in data.eventList)
			{
				e.track = data.trackList.GetById(e.trackId);
			}
			foreach (LeagueInfo league in data.leagues)
			{
				foreach (SeasonEvent e in league.season.seasonEventList)
				{
					// List.Find returns null when no event has the id, so a season event with an
					// unknown id keeps a null eventInfo.
					e.eventInfo = data.eventList.Find(x => x.id == e.eventId);
				}
				foreach (TeamDisplay team in league.teams)
				{
					team.league = league.leagueType;
					// Each member id is looked up only among the same series' personas; an id not
					// found there becomes a null entry in members.
					team.members = team.memberIds.ConvertAll(id => (IPersona)league.personas.Find(p => p.id == id));
				}
			}
			loaded = data;
		}

		public Persona GetPersona(PersonaId id)
		{
			// Series are searched in list order and the first match wins, so an id present in two
			// series resolves to the earlier one.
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

		/// <summary>
		/// Assets keep their values in their serialized fields, as Unity saves them; the data names
		/// each field without its "_" or "m_".
		/// </summary>
		static readonly JsonSerializerOptions ASSET_OPTIONS = new JsonSerializerOptions(OPTIONS)
		{
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { read_serialized_fields } },
		};

		static T load_asset<T>(string name)
		{
			return JsonSerializer.Deserialize<T>(Resources.Load<TextAsset>("GameData/" + name).text, ASSET_OPTIONS);
		}

		static void read_serialized_fields(JsonTypeInfo info)
		{
			if (info.Kind != JsonTypeInfoKind.Object)
			{
				return;
			}
			var fields = new List<FieldInfo>();
			// Walks from the type up its base chain and stops at UnityEngine.Object, collecting
			// the derived type's fields first.
			for (System.Type t = info.Type; t != null && t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(SerializeField), false))
					{
						fields.Add(f);
					}
				}
			}
			// A type with no such fields keeps the default contract built from its public members.
			if (fields.Count == 0)
			{
				return;
			}
			info.Properties.Clear();
			foreach (FieldInfo f in fields)
			{
				// Example: "m_cost" and "_cost" both become "cost", "cost" stays as it is, and
				// "__cost" loses every leading underscore.
				JsonPropertyInfo p = info.CreateJsonPropertyInfo(f.FieldType, f.Name.StartsWith("m_") ? f.Name.Substring(2) : f.Name.TrimStart('_'));
				// The getter and setter go to the field through reflection, so private fields are
				// read and written.
				p.Get = f.GetValue;
				p.Set = f.SetValue;
				info.Properties.Add(p);
			}
		}
	}
}
