using DORNEMEX.GameState;

namespace DORNEMEX.Utility
{
	public static partial class SeasonProgressUtil
	{
		/// <summary>
		/// The last event raced; 0 before the first race, as GetValidCurrentEventIndex then.
		/// </summary>
		public static int GetValidPreviousEventIndex(ISeasonProgress progress)
		{
			return System.Math.Max(0, progress.GetCurrentEventIdx() - 1);
		}

		/// <summary>
		/// The player's average finish (0-based, rounded down) in the events up to and including
		/// last_event_idx that the player raced; -1 when the player raced none of them.
		/// </summary>
		public static int FindPlayerAverageFinish(int last_event_idx, ISeasonProgressPlayerViewModel player)
		{
			int sum = 0;
			int count = 0;
			for (int e = 0; e <= last_event_idx; ++e)
			{
				int finish = player.GetFinishPos(e);
				if (finish >= 0)
				{
					sum += finish;
					++count;
				}
			}
			return count == 0 ? -1 : sum / count;
		}
	}
}
