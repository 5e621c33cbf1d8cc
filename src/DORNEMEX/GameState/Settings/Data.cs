/*
 * Defines the player's saved settings and how a new player's settings are built. Data is a plain
 * set of fields. Defaults.MakeDefaults fills every field of a new Data, and the experience chosen
 * decides three of them: EXPERT gets full damage, a manual gearbox and no stability help, while
 * anything else gets light damage, an automatic gearbox and stability help. AppManager passes the
 * two volumes to the audio mixer after loading.
 */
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

	public enum DamageSettings
	{
		NO_DAMAGE,
		LIGHT_DAMAGE,
		FULL_DAMAGE,
	}

	/// <summary>
	/// The player's settings, as saved.
	/// </summary>
	public class Data
	{
		public Experience experience;

		public int musicVolume;
		public int sfxVolume;
		/// <summary>
		/// SpotterManager.GetCurrentSpotter compares this with each spotterName and falls back to
		/// the first spotter when none matches.
		/// </summary>
		public string spotter;
		public float screenScaleFactor;
		public bool playerAgeIsVerified;
		public DamageSettings damage;

		/// <summary>
		/// Kept as an int rather than a bool; MakeDefaults writes 1 here and in draftRumbleEnabled.
		/// </summary>
		public int rumbleEnabled;
		public int draftRumbleEnabled;
		public float steeringSensitivity;
		public float throttleSensitivity;
		public float brakeSensitivity;
		public bool automaticTransmission;
		/// <summary>
		/// The stability help of the physics; online boards and lobbies tell players without it
		/// (sim physics) apart.
		/// </summary>
		public bool stabilityHelp;

		public int steeringRange;
		public float wheelSteeringSensitivity;
		public float wheelThrottleSensitivity;
		public float wheelBrakeSensitivity;
		public float wheelForceFeedbackStrength;
		public bool wheelForceEffectsOn;
		public ShiftType wheelShiftType;
		public bool wheelClutchOn;

		public int replayDepthOfFieldEnabled;
		public DORNEMEXShadowQuality shadowQuality;
	}

	public static class Defaults
	{
		/// <summary>
		/// Starting value for both musicVolume and sfxVolume.
		/// </summary>
		const int DEFAULT_VOLUME = 8;
		const int DEFAULT_STEERING_RANGE = 900;

		/// <summary>
		/// The settings a new player starts with; an expert drives a manual gearbox with full
		/// damage.
		/// </summary>
		public static Data MakeDefaults(Experience experience)
		{
			// Only EXPERT counts here; NORMAL, or any other value cast to Experience, gets the
			// gentler defaults.
			bool expert = experience == Experience.EXPERT;
			return new Data
			{
				experience = experience,
				musicVolume = DEFAULT_VOLUME,
				sfxVolume = DEFAULT_VOLUME,
				spotter = string.Empty,
				screenScaleFactor = 1.0f,
				playerAgeIsVerified = false,
				damage = expert ? DamageSettings.FULL_DAMAGE : DamageSettings.LIGHT_DAMAGE,
				rumbleEnabled = 1,
				draftRumbleEnabled = 1,
				steeringSensitivity = 0.5f,
				throttleSensitivity = 0.5f,
				brakeSensitivity = 0.5f,
				automaticTransmission = !expert,
				stabilityHelp = !expert,
				steeringRange = DEFAULT_STEERING_RANGE,
				wheelSteeringSensitivity = 0.5f,
				wheelThrottleSensitivity = 0.5f,
				wheelBrakeSensitivity = 0.5f,
				wheelForceFeedbackStrength = 0.5f,
				wheelForceEffectsOn = true,
				wheelShiftType = ShiftType.PADDLE,
				wheelClutchOn = false,
				replayDepthOfFieldEnabled = 1,
				shadowQuality = DORNEMEXShadowQuality.MEDIUM,
			};
		}
	}
}
