using System.Collections.Generic;

namespace DORNEMEX
{
	/// <summary>
	/// Who a car in the race is: its driver and its paint scheme.
	/// </summary>
	public class CarPassport
	{
		public PersonaId persona_id;
		public CarAppearanceId appearance_id;
	}

	public class CarListEntry
	{
		public CarPassport passport = new CarPassport();
	}

	/// <summary>
	/// The cars of the race being run, by car index; the players' cars come first.
	/// </summary>
	public class CarList : List<CarListEntry>
	{
		static readonly CarList s_global = new CarList();

		public static CarList GetGlobal()
		{
			return s_global;
		}
	}
}
