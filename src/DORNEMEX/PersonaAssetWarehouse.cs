/*
 * Hands out one sprite per driver id for headshots and one for car numbers. A blank sprite is made
 * the first time an id is asked for and kept in a static dictionary for later calls.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DORNEMEX
{
	/// <summary>
	/// The drivers' headshots and car-number art: blank placeholders, one of each per driver.
	/// </summary>
	public static class PersonaAssetWarehouse
	{
		static readonly Dictionary<PersonaId, Sprite> s_headshots = new Dictionary<PersonaId, Sprite>();
		static readonly Dictionary<PersonaId, Sprite> s_car_numbers = new Dictionary<PersonaId, Sprite>();

		/// <summary>
		/// A null persona throws here, because its id is read directly.
		/// </summary>
		public static Sprite GetHeadshot(IPersona persona) { return GetHeadshotImageByPersonaId(persona.id); }

		public static Sprite GetCarNumberImage(IPersona persona) { return GetCarNumberImageByPersonaId(persona.id); }

		public static Sprite GetHeadshotImageByPersonaId(PersonaId id) { return get_art(s_headshots, id); }

		public static Sprite GetCarNumberImageByPersonaId(PersonaId id) { return get_art(s_car_numbers, id); }

		static Sprite get_art(Dictionary<PersonaId, Sprite> art, PersonaId id)
		{
			if (!art.TryGetValue(id, out Sprite sprite))
			{
				art[id] = sprite = new Sprite { name = id.ToString() };
			}
			return sprite;
		}
	}
}
