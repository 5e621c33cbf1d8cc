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
	/// What the game keeps beyond the player's settings: the race settings, the drivers the
	/// players chose and the split-screen rolling season. The game data itself is not saved.
	/// </summary>
	public class GameState
	{
		public TrackSettings.Data trackSettings = new TrackSettings.Data();
		public GameStatePolicy policy = new GameStatePolicy();
		public SelectedDrivers selectedDrivers = new SelectedDrivers();
		ScenarioManager m_scenario_manager = new ScenarioManager();
		public RollingSeasonTracker rollingSeasons = new RollingSeasonTracker();

		public GameDataProvider GetGameDataProvider() { return GameDataProvider.loaded; }

		public SelectedDrivers GetSelectedDrivers() { return selectedDrivers; }

		public TrackSettings.Data GetTrackSettingsData() { return trackSettings; }

		public GameStatePolicy GetGameStatePolicy() { return policy; }

		public ScenarioManager GetScenarioManager() { return m_scenario_manager; }

		/// <summary>
		/// Online play is not there yet: no net game model, so every race is single player.
		/// </summary>
		public INetGameModel GetNetGameModel() { return null; }

		public IRollingSeasonTracker GetRollingSeasonTracker() { return rollingSeasons; }
	}
}
