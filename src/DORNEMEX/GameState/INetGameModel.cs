using System.Collections;
using System.Collections.Generic;
using DORNEMEX.Types;

namespace DORNEMEX.GameState
{
	/// <summary>
	/// An online game: the server's stats and leaderboards, the session the player is in, its users
	/// and the lobby it was set up in, and the errors met on the way.
	/// </summary>
	public interface INetGameModel
	{
		INetLobby GetCachedGameInfo();

		/// <summary>
		/// Yields a WebAPI.Responses.StatsResponse.
		/// </summary>
		IEnumerator GetStats();

		/// <summary>
		/// Yields a WebAPI.Responses.LeaderboardQueryResponse: the named board's entries in the
		/// timeframe, count of them from start (0 is the top).
		/// </summary>
		IEnumerator LeaderboardQuery(string name, LeaderboardHelper.Kind timeframe, int start, int count);

		bool HasError();

		/// <summary>
		/// The errors since the last call, which are then cleared.
		/// </summary>
		IList<INetError> TakeErrors();

		/// <summary>
		/// Null until a session is created.
		/// </summary>
		INetGameConnection Connection();

		/// <summary>
		/// Creates a session with the player in it; its lobby info is cached.
		/// </summary>
		IEnumerator CreateSession(NGMSessionCreateParams create_params);
	}

	public interface INetError
	{
		bool UserShouldGetBouncedToMainMenu();
	}

	public interface INetUser
	{
		string name { get; }
		bool isVerifiedUser { get; }
		ParticipantId participantId { get; }
	}

	/// <summary>
	/// The session the player is in.
	/// </summary>
	public interface INetGameConnection
	{
		IList<INetUser> GetUsers();
	}

	public enum NetGameSessionType
	{
		NORMAL,
		RANKED
	}

	/// <summary>
	/// The race a session starts with.
	/// </summary>
	public struct NGMInitialConfig
	{
		public EventId eventId;
		public TrackSettingsConfig.RaceLengthType raceLength;
		public TrackSettingsConfig.WearFactorType wearFactor;
		public TrackSettingsConfig.FlagSettingsType flagSetting;
		public PhysType.StageConfiguration stageCfg;
	}

	/// <summary>
	/// What a new session is created with. A struct: the create-lobby popup writes its fields before
	/// it first assigns it.
	/// </summary>
	public struct NGMSessionCreateParams
	{
		public NetGameSessionType session_type;
		public bool isPrivate;
		public int maxPlayers;
		public bool enableChat;
		public bool enableAI;
		public bool forceSimPhysics;
		public bool allowCustomSetups;
		public EventSetId eventSetId;
		public LeagueType league;
		public NGMInitialConfig initial_cfg;
	}
}
