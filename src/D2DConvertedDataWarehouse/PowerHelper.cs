namespace D2DConvertedDataWarehouse
{
	/// <summary>
	/// The AI power values of the track data. A track writes each as a base times a multiplier
	/// taken at an argument: start_power_factor = factor * GetPowerMultiplier(arg) and
	/// power_fade_interval = base * GetPowerFadeMultiplier(arg). At an argument of 1 the base
	/// stands as written, and a tweaker that doubles the argument doubles the result.
	/// </summary>
	public static class PowerHelper
	{
		// The fade base that most tracks and tweakers write as a fixed number.
		const float POWER_FADE_BASE = 10f;

		public static float GetPowerFadeBase()
		{
			return POWER_FADE_BASE;
		}

		public static float GetPowerFadeMultiplier(float f)
		{
			return f;
		}

		public static float GetPowerMultiplier(float f)
		{
			return f;
		}
	}
}
