namespace DORNEMEX.GameState.Settings
{
	public enum Experience
	{
		NORMAL,
		EXPERT,
	}

	public enum ShiftType
	{
		PADDLE,
		SHIFTER,
	}

	/// <summary>
	/// The player's settings, as saved.
	/// </summary>
	public class Data
	{
		public Experience experience;

		public float steeringSensitivity;
		public float throttleSensitivity;
		public float brakeSensitivity;
		public bool automaticTransmission;

		public int steeringRange;
		public float wheelSteeringSensitivity;
		public float wheelThrottleSensitivity;
		public float wheelBrakeSensitivity;
		public ShiftType wheelShiftType;
		public bool wheelClutchOn;
	}

	public static class Defaults
	{
		const int DEFAULT_STEERING_RANGE = 900;

		/// <summary>
		/// The settings a new player starts with; an expert drives a manual gearbox.
		/// </summary>
		public static Data MakeDefaults(Experience experience)
		{
			return new Data
			{
				experience = experience,
				steeringSensitivity = 0.5f,
				throttleSensitivity = 0.5f,
				brakeSensitivity = 0.5f,
				automaticTransmission = experience == Experience.NORMAL,
				steeringRange = DEFAULT_STEERING_RANGE,
				wheelSteeringSensitivity = 0.5f,
				wheelThrottleSensitivity = 0.5f,
				wheelBrakeSensitivity = 0.5f,
				wheelShiftType = ShiftType.PADDLE,
				wheelClutchOn = false,
			};
		}
	}
}
