/*
 * A paint scheme as the game data holds it. ICarAppearance is the read-only view that lookups
 * return, so a series' paint kit can stand in for a scheme.
 */
using System.Text.Json.Serialization;
using DORNEMEX.CarManager;
using UnityEngine;

namespace DORNEMEX
{
	public interface ICarAppearance
	{
		CarModel model { get; }
		Texture warWagonLogo { get; }
		Texture warWagonPrimary { get; }
	}

	/// <summary>
	/// A paint scheme of a driver's car.
	/// </summary>
	public class CarAppearance : ICarAppearance
	{
		public CarAppearanceId id { get; set; }
		public CarModel model { get; set; }
		/// <summary>
		/// Kept out of JSON; each new scheme starts with its own texture objects.
		/// </summary>
		[JsonIgnore] public Texture warWagonLogo { get; set; } = new Texture2D();
		[JsonIgnore] public Texture warWagonPrimary { get; set; } = new Texture2D();
	}
}
