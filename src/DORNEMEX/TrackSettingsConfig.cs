namespace DORNEMEX
{
	/// <summary>
	/// The choices a race can be set up with.
	/// </summary>
	public class TrackSettingsConfig
	{
		/// <summary>
		/// Race length as a share of the real race distance.
		/// </summary>
		public enum RaceLengthType
		{
			PERCENT_2,
			PERCENT_3,
			PERCENT_4,
			PERCENT_7,
			PERCENT_13,
			PERCENT_25,
			PERCENT_50,
			PERCENT_100,
		}

		public enum FlagSettingsType
		{
			NO_FLAGS,
			BLACK_FLAGS,
			ALL_FLAGS,
		}

		public enum EnableStagesType
		{
			DISABLED,
			ENABLED,
		}

		public enum WearFactorType
		{
			WEAR_1X,
		}
	}
}
