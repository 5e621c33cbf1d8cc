using System.Collections.Generic;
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
		public PaintKits paintKits = new PaintKits();
		ScenarioManager m_scenario_manager = new ScenarioManager();
		INetGameModel m_net_game_model;
		public RollingSeasonTracker rollingSeasons = new RollingSeasonTracker();
		public List<SeasonProgress> seasons = new List<SeasonProgress>();
		public CareerProgress career;

		public GameDataProvider GetGameDataProvider() { return GameDataProvider.loaded; }

		/// <summary>
		/// Null until a career is begun.
		/// </summary>
		public ICareerProgress GetCareerProgress() { return career; }

		/// <summary>
		/// The current series' season; null until it has been started.
		/// </summary>
		public ISeasonProgress GetSeasonProgress() { return current_season(); }

		public ISeasonProgressViewModel GetSeasonProgressViewModel() { return new SeasonProgressViewModel(current_season()); }

		public ISeasonProgressPlayerViewModel GetSeasonProgressPlayerViewModel() { return new SeasonProgressPlayerViewModel(current_season()); }

		/// <summary>
		/// A new season of the series, in place of the one it had.
		/// </summary>
		public SeasonProgress StartSeason(LeagueType league)
		{
			seasons.RemoveAll(s => s.league == league);
			seasons.Add(SeasonProgress.Start(league));
			return seasons[seasons.Count - 1];
		}

		SeasonProgress current_season()
		{
			LeagueType league = LeagueManager.Instance.GetCurrentLeagueInfo().leagueType;
			return seasons.Find(s => s.league == league);
		}

		public SelectedDrivers GetSelectedDrivers() { return selectedDrivers; }

		public TrackSettings.Data GetTrackSettingsData() { return trackSettings; }

		public GameStatePolicy GetGameStatePolicy() { return policy; }

		public ScenarioManager GetScenarioManager() { return m_scenario_manager; }

		/// <summary>
		/// The online game while the player is online; null offline, where every race is single
		/// player.
		/// </summary>
		public INetGameModel GetNetGameModel() { return m_net_game_model; }

		public void SetNetGameModel(INetGameModel model) { m_net_game_model = model; }

		public IRollingSeasonTracker GetRollingSeasonTracker() { return rollingSeasons; }
	}
}
