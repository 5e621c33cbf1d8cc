using System.Collections.Generic;
using DORNEMEX.GameState;

namespace DORNEMEX
{
	/// <summary>
	/// The drivers' paint schemes, from the game data.
	/// </summary>
	public static class CarAppearanceManager
	{
		/// <summary>
		/// The player's custom persona drives the player's own car of the current series.
		/// </summary>
		public static List<CarAppearanceId> GetCarAppearancesForPersona(PersonaId id)
		{
			if (id == CustomPlayerPersona.CUSTOM_PERSONA_ID)
			{
				return new List<CarAppearanceId> { CarAppearanceId.GetLocalCustomAppearanceId(LeagueManager.Instance.GetCurrentLeagueInfo().leagueType) };
			}
			Persona persona = GameDataProvider.loaded.GetPersona(id);
			return persona == null ? new List<CarAppearanceId>() : persona.appearances.ConvertAll(a => a.id);
		}

		public static CarAppearanceId GetDefaultCarAppearanceForPersona(PersonaId id)
		{
			List<CarAppearanceId> ids = GetCarAppearancesForPersona(id);
			return ids.Count > 0 ? ids[0] : CarAppearanceId.INVALID_ID;
		}

		/// <summary>
		/// A series' custom appearance is the player's own car, its paint kit; the career's is the
		/// current series' one.
		/// </summary>
		public static ICarAppearance GetCarAppearance(CarAppearanceId id)
		{
			if (id == CarAppearanceId.CAREER_ID)
			{
				id = CarAppearanceId.GetLocalCustomAppearanceId(LeagueManager.Instance.GetCurrentLeagueInfo().leagueType);
			}
			foreach (LeagueInfo league in GameDataProvider.loaded.leagues)
			{
				if (id == CarAppearanceId.GetLocalCustomAppearanceId(league.leagueType))
				{
					return GSProxy.gameState.paintKits.Get(league.leagueType);
				}
				foreach (Persona persona in league.personas)
				{
					CarAppearance appearance = persona.appearances.Find(a => a.id == id);
					if (appearance != null)
					{
						return appearance;
					}
				}
			}
			return null;
		}
	}
}
