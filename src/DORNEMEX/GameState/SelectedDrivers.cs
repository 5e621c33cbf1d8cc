using System.Collections.Generic;

namespace DORNEMEX.GameState
{
	public interface ISelectedDriverInfo
	{
		PersonaId base_persona_id { get; }
		CarAppearanceId appearance_id { get; }
	}

	public class SelectedDriverInfo : ISelectedDriverInfo
	{
		public PersonaId base_persona_id { get; set; }
		public CarAppearanceId appearance_id { get; set; }
	}

	/// <summary>
	/// The driver and paint scheme each player races with; a player who has chosen none races
	/// with the first driver of the first series.
	/// </summary>
	public class SelectedDrivers
	{
		public List<SelectedDriverInfo> drivers = new List<SelectedDriverInfo>();

		public ISelectedDriverInfo this[int player] { get { return get(player); } }

		public void Set(int player, PersonaId persona, CarAppearanceId appearance)
		{
			SelectedDriverInfo info = get(player);
			info.base_persona_id = persona;
			info.appearance_id = appearance;
		}

		public void Set(DriverId driver, PersonaId persona, CarAppearanceId appearance) { Set((int)driver, persona, appearance); }

		SelectedDriverInfo get(int player)
		{
			while (drivers.Count <= player)
			{
				PersonaId first = GameDataProvider.loaded.leagues[0].personas[0].id;
				drivers.Add(new SelectedDriverInfo { base_persona_id = first, appearance_id = CarAppearanceManager.GetDefaultCarAppearanceForPersona(first) });
			}
			return drivers[player];
		}
	}
}
