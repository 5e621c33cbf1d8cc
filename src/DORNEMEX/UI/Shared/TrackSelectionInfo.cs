using System.Collections.Generic;

namespace DORNEMEX.UI.Shared
{
	/// <summary>
	/// A track of the track selection with its events, one of which is chosen.
	/// </summary>
	public class TrackSelectionInfo
	{
		public ITrackInfo trackInfo;
		public List<EventId> eventIds = new List<EventId>();
		int m_index;

		/// <summary>
		/// One entry a track, in the order the tracks first appear in the events; each holds the
		/// track's events in their order.
		/// </summary>
		public static List<TrackSelectionInfo> ConstructTrackList(IReadOnlyList<IEventInfo> events)
		{
			var list = new List<TrackSelectionInfo>();
			foreach (IEventInfo e in events)
			{
				TrackSelectionInfo info = list.Find(t => t.trackInfo.id == e.track.id);
				if (info == null)
				{
					info = new TrackSelectionInfo { trackInfo = e.track };
					list.Add(info);
				}
				info.eventIds.Add(e.id);
			}
			return list;
		}

		public EventId GetEvent() { return eventIds[m_index]; }

		/// <summary>
		/// The next event, back to the first after the last.
		/// </summary>
		public void IncrementIndex() { m_index = (m_index + 1) % eventIds.Count; }

		public void SetEvent(EventId id) { m_index = eventIds.IndexOf(id); }
	}
}
