using System;

namespace DORNEMEX
{
	/// <summary>
	/// A track, named as its track data class is (for example "Iowa").
	/// </summary>
	[Serializable]
	public class TrackId : BaseIdType<string, TrackId>
	{
		public TrackId() { }
		public TrackId(string value) : base(value) { }
	}
}
