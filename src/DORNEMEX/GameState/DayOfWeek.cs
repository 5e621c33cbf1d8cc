namespace DORNEMEX.GameState
{
	/// <summary>
	/// The days of a career week, Monday first; a day's value indexes the week's schedule.
	/// LENGTH counts the days and is no day.
	/// </summary>
	public enum DayOfWeek
	{
		MONDAY,
		TUESDAY,
		WEDNESDAY,
		THURSDAY,
		FRIDAY,
		SATURDAY,
		SUNDAY,
		LENGTH,
	}
}
