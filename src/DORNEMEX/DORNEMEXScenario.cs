namespace DORNEMEX
{
	/// <summary>
	/// What a challenge shows before it starts.
	/// </summary>
	public class ScenarioDisplay
	{
		public string friendlyName { get; set; }
		public string introductoryMessage { get; set; }
	}

	/// <summary>
	/// A challenge: an event to race against a driver over its own laps, with its introduction.
	/// </summary>
	public class DORNEMEXScenario
	{
		public PersonaId m_challengingDriver;
		public EventId m_eventId;
		public int m_laps;
		public ScenarioDisplay m_display;

		public EventId GetEventId() { return m_eventId; }
	}
}
