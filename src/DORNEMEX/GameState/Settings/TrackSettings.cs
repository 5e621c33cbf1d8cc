namespace DORNEMEX.GameState.Settings
{
	public enum PQRSetting
	{
		RACE_ONLY,
		QUICK_QUALIFY,
		QUALIFY,
		PRACTICE_QUICK_QUALIFY,
		PRACTICE_QUALIFY,
	}

	/// <summary>
	/// The settings of a single race.
	/// </summary>
	public class TrackSettings
	{
		public class Data
		{
			public TrackSettingsConfig.RaceLengthType raceLength = TrackSettingsConfig.RaceLengthType.PERCENT_7;
			public TrackSettingsConfig.FlagSettingsType flag = TrackSettingsConfig.FlagSettingsType.ALL_FLAGS;
			public TrackSettingsConfig.EnableStagesType enableStages = TrackSettingsConfig.EnableStagesType.ENABLED;
			public TrackSettingsConfig.WearFactorType wearFactor = TrackSettingsConfig.WearFactorType.WEAR_1X;
			/// <summary>
			/// The AI cars' pace in percent of their skill; 0 leaves it as the skill gives it.
			/// </summary>
			public int custom_ai;
		}
	}
}
