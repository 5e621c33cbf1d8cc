using System.Text.Json.Serialization;
using UnityEngine;

namespace DORNEMEX
{
	public enum TimeOfDay
	{
		DAY,
		NIGHT,
	}

	public interface IEventInfo
	{
		EventId id { get; }
		ITrackInfo track { get; }
		TimeOfDay timeOfDay { get; }
		Sprite eventLogo { get; }
	}

	/// <summary>
	/// A race at a track; the data names the track by its id.
	/// </summary>
	public class EventInfo : IEventInfo
	{
		public EventId id { get; set; }
		public TrackId trackId { get; set; }
		[JsonIgnore] public ITrackInfo track { get; set; }
		public TimeOfDay timeOfDay { get; set; }
		[JsonIgnore] public Sprite eventLogo { get; set; } = new Sprite();
	}
}
