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
		public SettingsAddendum1Data addendum1 = new SettingsAddendum1Data();

		public SettingsAddendum1Data GetSettingsAddendum1Data() { return addendum1; }
	}

	/// <summary>
	/// What the game keeps about the player: settings and their addenda.
	/// </summary>
	public class PlayerState
	{
		public Data settings = Defaults.MakeDefaults(Experience.NORMAL);
		public SettingsAddenda settingsAddenda = new SettingsAddenda();

		public Data GetSettingsData() { return settings; }

		public SettingsAddenda GetSettingsAddenda() { return settingsAddenda; }
	}
}
