using System.Collections.Generic;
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
	/// What the game keeps about the player: settings and their addenda, track records and the
	/// tweets already shown, the challenges unlocked.
	/// </summary>
	public class PlayerState
	{
		public Data settings = Defaults.MakeDefaults(Experience.NORMAL);
		public SettingsAddenda settingsAddenda = new SettingsAddenda();
		public List<TrackRecord> trackRecords = new List<TrackRecord>();
		public List<int> viewedTweets = new List<int>();
		public List<int> unlockedScenarios = new List<int>();
		/// <summary>
		/// Set while the first start's profile screens run, until they are done.
		/// </summary>
		public bool profileInProgress;

		/// <summary>
		/// The record for the track in the series, made empty the first time it is asked for.
		/// </summary>
		public TrackRecord GetTrackRecord(LeagueType league, TrackId track, TrackRecordIDs record_id)
		{
			TrackRecord record = trackRecords.Find(r => r.league == league && r.trackId == track && r.recordId == record_id);
			if (record == null)
			{
				record = new TrackRecord { league = league, trackId = track, recordId = record_id };
				trackRecords.Add(record);
			}
			return record;
		}

		public List<int> GetViewedTweets() { return viewedTweets; }

		public void AddViewedTweet(int id) { viewedTweets.Add(id); }

		public Data GetSettingsData() { return settings; }

		public SettingsAddenda GetSettingsAddenda() { return settingsAddenda; }

		/// <summary>
		/// The driver the player races as: player 0's chosen driver.
		/// </summary>
		public PersonaId GetFavoritePersonaId() { return GSProxy.gameState.GetSelectedDrivers()[0].base_persona_id; }
	}
}
