using System;

namespace DORNEMEX
{
	/// <summary>
	/// A series' set of online events (for example "CUP_ALL").
	/// </summary>
	[Serializable]
	public class EventSetId : BaseIdType<string, EventSetId>
	{
		public EventSetId() { }
		public EventSetId(string value) : base(value) { }
	}
}
