using System.Collections.Generic;
using D2DConvertedDataWarehouse;
using DORNEMEX.Game;
using DORNEMEX.Types;

namespace DORNEMEX.GameState.Settings
{
	/// <summary>
	/// What the next race runs with: the event, series and players that the front end chose, and
	/// the rules that the race loader sets from the settings. One for the game.
	/// </summary>
	public class DORNEMEXOptionsHub
	{
		static readonly DORNEMEXOptionsHub s_global = new DORNEMEXOptionsHub();

		IEventInfo m_event_info;
		LeagueType m_league = LeagueType.CUP;
		int m_number_players = 1;
		RaceResultsHandler m_race_results_handler;
		DORNEMEXScenario m_scenario;
		List<PersonaId> m_ai_drivers;
		PhysType.DamageMode m_damage_mode;
		PhysType.Rules m_rules;
		TrackSettingsConfig.WearFactorType m_wear_factor;
		int m_race_laps;
		PhysType.StageConfiguration m_stage_configuration = PhysType.StageConfiguration.CreateEmpty();
		string m_driving_backwards_rule = string.Empty;
		bool m_practice_enabled;
		PhysType.QualifyType m_qualify_type;

		public static DORNEMEXOptionsHub GetGlobal() { return s_global; }

		public void SetEventInfo(IEventInfo info) { m_event_info = info; }

		/// <summary>
		/// Null when none was chosen.
		/// </summary>
		public IEventInfo GetEventInfo() { return m_event_info; }

		public void SetLeague(LeagueType league) { m_league = league; }

		public LeagueType GetLeague() { return m_league; }

		/// <summary>
		/// 1, or 2 for split screen.
		/// </summary>
		public void SetNumberPlayers(int number_players) { m_number_players = number_players; }

		public int GetNumberPlayers() { return m_number_players; }

		public void SetRaceResultsHandler(RaceResultsHandler handler) { m_race_results_handler = handler; }

		public RaceResultsHandler GetRaceResultsHandler() { return m_race_results_handler; }

		/// <summary>
		/// A challenge runs with its own laps, without damage, flags, tyre wear or stages; null
		/// clears it.
		/// </summary>
		public void SetScenario(DORNEMEXScenario scenario)
		{
			m_scenario = scenario;
			if (scenario != null)
			{
				m_damage_mode = PhysType.DamageMode.DMG_OFF;
				m_rules = PhysType.Rules.FLAGS_NONE;
				m_wear_factor = TrackSettingsConfig.WearFactorType.WEAR_1X;
				m_race_laps = scenario.m_laps;
				m_stage_configuration = PhysType.StageConfiguration.CreateEmpty();
			}
		}

		public DORNEMEXScenario GetScenario() { return m_scenario; }

		/// <summary>
		/// The AI cars' drivers of a race whose field is a season's; null: the series' drivers but
		/// those in the players' seats.
		/// </summary>
		public void SetAIDrivers(List<PersonaId> drivers) { m_ai_drivers = drivers; }

		public List<PersonaId> GetAIDrivers() { return m_ai_drivers; }

		public void SetDamageMode(PhysType.DamageMode mode) { m_damage_mode = mode; }

		public PhysType.DamageMode GetDamageMode() { return m_damage_mode; }

		public void SetRules(PhysType.Rules rules) { m_rules = rules; }

		public PhysType.Rules GetRules() { return m_rules; }

		public void SetWearFactor(TrackSettingsConfig.WearFactorType wear_factor) { m_wear_factor = wear_factor; }

		public TrackSettingsConfig.WearFactorType GetWearFactor() { return m_wear_factor; }

		public void SetRaceLaps(int laps) { m_race_laps = laps; }

		public int GetRaceLaps() { return m_race_laps; }

		public void SetStageConfiguration(PhysType.StageConfiguration config) { m_stage_configuration = config; }

		public PhysType.StageConfiguration GetStageConfiguration() { return m_stage_configuration; }

		public void SetDrivingBackwardsRule(string rule) { m_driving_backwards_rule = rule; }

		public void SetPracticeEnabled(bool enabled) { m_practice_enabled = enabled; }

		public bool GetPracticeEnabled() { return m_practice_enabled; }

		public void SetQualifyType(PhysType.QualifyType qualify_type) { m_qualify_type = qualify_type; }

		public PhysType.QualifyType GetQualifyType() { return m_qualify_type; }

		/// <summary>
		/// The AI strength of the player's experience setting: normal races easier AI than expert's
		/// hard AI.
		/// </summary>
		public Skill GetAISkill()
		{
			return GSProxy.playerState.GetSettingsData().experience == Experience.EXPERT ? Skill.Hard : Skill.Medium;
		}
	}
}
