namespace DORNEMEX.GameState
{
	public static class EventListUtil
	{
		/// <summary>
		/// The event of the game data with this id; null if there is none.
		/// </summary>
		public static IEventInfo GetEventInfo(EventId id)
		{
			return GameDataProvider.loaded.eventList.Find(e => e.id == id);
		}
	}
}
