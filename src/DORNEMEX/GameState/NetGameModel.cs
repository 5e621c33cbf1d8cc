using System;
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.Game;
using DORNEMEX.Platform;
using DORNEMEX.Platform.PC;
using DORNEMEX.Types;
using DORNEMEX.Utility;
using Steamworks;
using WebAPI;

namespace DORNEMEX.GameState
{
	/// <summary>
	/// An error of the online game; a bounce sends the player back to the main menu.
	/// </summary>
	public class NetError : INetError
	{
		readonly string m_what;
		readonly bool m_bounce;

		public NetError(string what, bool bounce)
		{
			m_what = what;
			m_bounce = bounce;
		}

		public bool UserShouldGetBouncedToMainMenu() { return m_bounce; }

		public override string ToString() { return m_what; }
	}

	/// <summary>
	/// A user in the session, known by name; the local one is the player on this machine.
	/// </summary>
	public class NetUser : INetUser
	{
		public string name { get; set; }
		public bool isVerifiedUser { get; set; }
		public ParticipantId participantId { get; set; }
		public bool isLocal;
	}

	/// <summary>
	/// The lobby's race: the session's settings as the race loader reads them.
	/// </summary>
	public class NetLobby : INetLobby
	{
		public TrackSettingsConfig.FlagSettingsType flagSetting { get; set; }
		public TrackSettingsConfig.WearFactorType wearFactor { get; set; }
		public int numLaps { get; set; }
		public string drivingBackwardsRule { get; set; }
		public PhysType.StageConfiguration stageCfg { get; set; }
	}

	/// <summary>
	/// The game's client of its server, from going online until leaving: the session the player
	/// creates, and the results of its races as stats, leaderboard scores and the player's rolling
	/// season. While online a dropped connection is an error that bounces the player.
	/// </summary>
	public class NetGameModel : INetGameModel
	{
		class Connection_ : INetGameConnection
		{
			readonly int m_session;

			public Connection_(int session) { m_session = session; }

			public IList<INetUser> GetUsers()
			{
				var users = new List<INetUser>();
				foreach (string name in OnlineServer.GetUsers(m_session))
				{
					users.Add(make_user(name));
				}
				return users;
			}
		}

		readonly IPlatformNetworkConnectionManager m_connection_manager = new PCNetworkConnectionManager();
		readonly List<INetError> m_errors = new List<INetError>();
		int m_session;
		NetLobby m_lobby;

		/// <summary>
		/// Online from here on: a disconnect is an error.
		/// </summary>
		public NetGameModel()
		{
			m_connection_manager.InstallDisconnectHandler(on_disconnect);
		}

		/// <summary>
		/// Leaves the session, and the connection is no longer watched.
		/// </summary>
		public void Leave()
		{
			if (m_session != 0)
			{
				OnlineServer.LeaveSession(m_session, local_name());
				m_session = 0;
			}
			m_connection_manager.UninstallDisconnectHandler();
		}

		public INetLobby GetCachedGameInfo() { return m_lobby; }

		public IEnumerator GetStats()
		{
			yield return null;
			yield return OnlineServer.GetStats();
		}

		public IEnumerator LeaderboardQuery(string name, LeaderboardHelper.Kind timeframe, int start, int count)
		{
			yield return null;
			int days = LeaderboardHelper.GetKindDays(timeframe);
			yield return OnlineServer.Query(name, days > 0 ? DateTime.UtcNow.AddDays(-days) : (DateTime?)null, start, count);
		}

		public bool HasError() { return m_errors.Count > 0; }

		public IList<INetError> TakeErrors()
		{
			var errors = new List<INetError>(m_errors);
			m_errors.Clear();
			return errors;
		}

		public INetGameConnection Connection() { return m_session == 0 ? null : new Connection_(m_session); }

		public IEnumerator CreateSession(NGMSessionCreateParams create_params)
		{
			IEventInfo event_info = EventListUtil.GetEventInfo(create_params.initial_cfg.eventId);
			m_lobby = new NetLobby
			{
				flagSetting = create_params.initial_cfg.flagSetting,
				wearFactor = create_params.initial_cfg.wearFactor,
				numLaps = MultiplayerUtil.GetLapCount(event_info, create_params.initial_cfg.raceLength),
				drivingBackwardsRule = string.Empty,
				stageCfg = create_params.initial_cfg.stageCfg ?? PhysType.StageConfiguration.CreateEmpty(),
			};
			Leave();
			m_connection_manager.InstallDisconnectHandler(on_disconnect);
			m_session = OnlineServer.CreateSession(local_name(), create_params.league + " " + event_info.id + " " + m_lobby.numLaps + " laps, "
				+ create_params.initial_cfg.wearFactor + ", " + create_params.initial_cfg.flagSetting + ", " + m_lobby.stageCfg.stage_cnt + " stages, "
				+ create_params.maxPlayers + " players" + (create_params.isPrivate ? ", private" : ""));
			yield return null;
		}

		/// <summary>
		/// Player 0's race in the session, in the series: a race for the stats; a race completed,
		/// a win (over all series) and the race's best lap (when it has one) on the global and the
		/// player's boards, at the track and over all tracks; and the player's rolling season.
		/// </summary>
		public void ReportRaceResults(RaceResultsHandler results, LeagueType league)
		{
			if (m_session == 0)
			{
				return;
			}
			OnlineServer.ReportRace(m_session);
			string user = local_name();
			int place = results.GetPlace(0);
			var mode = GSProxy.playerState.GetSettingsData().stabilityHelp ? LeaderboardHelper.SimulationMode.SimulationStability : LeaderboardHelper.SimulationMode.NoStability;
			PersonaId persona = GSProxy.playerState.GetFavoritePersonaId();
			foreach (TrackId track in new[] { results.TrackId, null })
			{
				foreach (PersonaId board_persona in new[] { null, persona })
				{
					OnlineServer.SubmitScore(LeaderboardHelper.GetRacesCompletedName(track, LeagueType.MAX, mode, board_persona), ScoreMode.SUM, user, 1);
					if (place == 1)
					{
						OnlineServer.SubmitScore(LeaderboardHelper.GetWinsName(track, LeagueType.MAX, mode, board_persona), ScoreMode.SUM, user, 1);
					}
				}
			}
			float best_lap = results.GetBestLap(0);
			if (best_lap > 0f)
			{
				foreach (PersonaId board_persona in new[] { null, persona })
				{
					OnlineServer.SubmitScore(LeaderboardHelper.GetBestLapTimeName(results.TrackId, league, mode, board_persona), ScoreMode.LOWEST, user, best_lap);
				}
			}
			GSProxy.gameState.GetRollingSeasonTracker().AddRace(make_user(user).participantId, results.TrackId, place, results.GetPoints(0));
		}

		void on_disconnect()
		{
			m_errors.Add(new NetError("disconnected", true));
		}

		static string local_name() { return SteamFriends.GetPersonaName(); }

		static NetUser make_user(string name)
		{
			return new NetUser { name = name, participantId = new ParticipantId("ONLINE_" + name), isLocal = name == local_name() };
		}
	}
}
