using DORNEMEX.GameState;

namespace DORNEMEX.Utility
{
	public static partial class SeasonProgressUtil
	{
		/// <summary>
		/// The current event, or the last once the season is finished.
		/// </summary>
		public static int GetValidCurrentEventIndex(ISeasonProgress progress)
		{
			return System.Math.Min(progress.GetCurrentEventIdx(), progress.GetSeasonInfo().seasonEventList.Count - 1);
		}

		public static int GetValidCurrentEventIndex() { return GetValidCurrentEventIndex(GSProxy.gameState.GetSeasonProgress()); }

		/// <summary>
		/// "NEXT RACE" for the event to race next, else the event's number in the season.
		/// </summary>
		public static string GetRaceLabel(ISeasonProgress progress, ISeasonInfo season, int event_idx)
		{
			bool is_next = progress != null && !progress.IsSeasonFinished() && progress.GetCurrentEventIdx() == event_idx;
			return is_next ? "NEXT RACE" : "RACE " + (event_idx + 1);
		}

		public static ISeasonInfo GetSeasonInfoBeforeSeasonProgressCreation(SeasonId id)
		{
			return GameDataProvider.loaded.leagues.Find(l => l.season.id == id).season;
		}

		public static bool IsSeasonInChase(ISeasonProgress progress) { return new SeasonProgressViewModel((SeasonProgress)progress).IsChaseActive(); }
	}
}
