using System;

namespace DORNEMEX.Utility
{
	/// <summary>
	/// The game's own age check.
	/// </summary>
	public static class AgeGate
	{
		const int MINIMUM_AGE = 13;

		/// <summary>
		/// Today: a birthday that is not old enough until the player changes it.
		/// </summary>
		public static DateTime GetDefaultBirthday()
		{
			return DateTime.Today;
		}

		/// <summary>
		/// True when the player born on that date is at least MINIMUM_AGE today.
		/// </summary>
		public static bool IsValidAge(DateTime birthday)
		{
			return birthday.Date.AddYears(MINIMUM_AGE) <= DateTime.Today;
		}
	}
}
