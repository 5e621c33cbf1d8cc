namespace DORNEMEX.GameState.Settings
{
	/// <summary>
	/// The player's shadow quality; each has its presets (DORNEMEXShadowQualitySettings).
	/// </summary>
	public enum DORNEMEXShadowQuality
	{
		LOW,
		MEDIUM,
		HIGH,
	}
}
