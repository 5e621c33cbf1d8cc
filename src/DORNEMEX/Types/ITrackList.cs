using System.Collections.Generic;

namespace DORNEMEX.Types
{
	public interface ITrackList : IDataList<ITrackInfo, TrackId>
	{
		ITrackInfo this[int i] { get; }
	}

	/// <summary>
	/// The tracks in the order of the game data.
	/// </summary>
	public class TrackList : ITrackList
	{
		readonly List<TrackInfo> m_tracks;

		public TrackList(List<TrackInfo> tracks) { m_tracks = tracks; }

		public ITrackInfo this[int i] { get { return m_tracks[i]; } }

		public ITrackInfo GetById(TrackId id) { return m_tracks.Find(t => t.id == id); }
	}
}
