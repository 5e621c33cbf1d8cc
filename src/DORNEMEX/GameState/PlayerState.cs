using DORNEMEX.GameState.Settings;

namespace DORNEMEX.GameState
{
	/// <summary>
	/// Settings saved after the first settings block, so older saves still load.
	/// </summary>
	public class SettingsAddendum1Data
	{
		public bool wheelHint;
	}

	public class SettingsAddenda
	{
		readonly SettingsAddendum1Data m_addendum1 = new SettingsAddendum1Data();

		public SettingsAddendum1Data GetSettingsAddendum1Data() { return m_addendum1; }
	}

	/// <summary>
	/// What the game keeps about the player: settings and their addenda.
	/// </summary>
	public class PlayerState
	{
		readonly Data m_settings = Defaults.MakeDefaults(Experience.NORMAL);
		readonly SettingsAddenda m_settings_addenda = new SettingsAddenda();

		public Data GetSettingsData() { return m_settings; }

		public SettingsAddenda GetSettingsAddenda() { return m_settings_addenda; }
	}
}
