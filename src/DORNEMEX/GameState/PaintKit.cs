using System.Collections.Generic;
using System.Text.Json.Serialization;
using DORNEMEX.CarManager;
using UnityEngine;

namespace DORNEMEX.GameState
{
	/// <summary>
	/// The player's own car of a series, as its paint kit was saved: the make, and the value of
	/// each of the kit's items by the item's name. It is the series' custom car appearance.
	/// </summary>
	public class PaintKit : ICarAppearance
	{
		public LeagueType league { get; set; }
		public CarModel model { get; set; }
		public Dictionary<string, int> values { get; set; } = new Dictionary<string, int>();
		[JsonIgnore] public Texture warWagonLogo { get; set; } = new Texture2D();
		[JsonIgnore] public Texture warWagonPrimary { get; set; } = new Texture2D();
	}

	/// <summary>
	/// The saved paint kits, one a series. A series with none has a new one: a Ford whose items
	/// have no values yet, so the kit's defaults show.
	/// </summary>
	public class PaintKits
	{
		public List<PaintKit> kits = new List<PaintKit>();

		public PaintKit Get(LeagueType league) { return kits.Find(k => k.league == league) ?? new PaintKit { league = league }; }

		public void Set(PaintKit kit)
		{
			kits.RemoveAll(k => k.league == kit.league);
			kits.Add(kit);
		}
	}
}
