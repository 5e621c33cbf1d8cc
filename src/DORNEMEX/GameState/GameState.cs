using DORNEMEX.GameState.Settings;

namespace DORNEMEX.GameState
{
	/// <summary>
	/// How a race weekend runs: practice, qualifying and the race.
	/// </summary>
	public class GameStatePolicy
	{
		public PQRSetting pqrSetting = PQRSetting.RACE_ONLY;
	}

	/// <summary>
	/// What the game keeps beyond the player's settings: the race settings.
	/// </summary>
	public class GameState
	{
		public TrackSettings.Data trackSettings = new TrackSettings.Data();
		public GameStatePolicy policy = new GameStatePolicy();

		public TrackSettings.Data GetTrackSettingsData() { return trackSettings; }

		public GameStatePolicy GetGameStatePolicy() { return policy; }
	}
}
