using System.Collections.Generic;

namespace DORNEMEX.GameState
{
	public interface IRollingSeasonTracker
	{
		/// <summary>
		/// WINDOW + 1 slots, oldest first: the race that leaves the window next, then the window,
		/// whose last slot is the newest race; null where there was no race yet. Every slot but
		/// the last makes the total before the newest race, every slot but the first the total
		/// after it.
		/// </summary>
		IList<RollingSeasonEvent> GetList(ParticipantId participant);

		void AddRace(ParticipantId participant, TrackId track, int place, int points);
	}

	/// <summary>
	/// The split-screen rolling season: a player's season is their last WINDOW races. It is
	/// saved with the game state, so it keeps plain data: each participant's races by the
	/// participant's id, oldest first, at most WINDOW + 1 of them.
	/// </summary>
	public class RollingSeasonTracker : IRollingSeasonTracker
	{
		public const int WINDOW = 3;

		public Dictionary<string, List<RollingSeasonEvent>> races = new Dictionary<string, List<RollingSeasonEvent>>();

		public IList<RollingSeasonEvent> GetList(ParticipantId participant)
		{
			var slots = new RollingSeasonEvent[WINDOW + 1];
			List<RollingSeasonEvent> list;
			if (races.TryGetValue(participant.value, out list))
			{
				list.CopyTo(slots, slots.Length - list.Count);
			}
			return slots;
		}

		public void AddRace(ParticipantId participant, TrackId track, int place, int points)
		{
			List<RollingSeasonEvent> list;
			if (!races.TryGetValue(participant.value, out list))
			{
				list = new List<RollingSeasonEvent>();
				races[participant.value] = list;
			}
			list.Add(new RollingSeasonEvent { TrackId = track, Points = points, Place = place });
			if (list.Count > WINDOW + 1)
			{
				list.RemoveAt(0);
			}
		}
	}
}
