using System.Collections.Generic;

namespace DORNEMEX
{
	public interface IPersona
	{
		PersonaId id { get; }
		string driverName { get; }
		string carNumberString { get; }
		string twitterHandle { get; }
	}

	/// <summary>
	/// A driver of the game data, with the paint schemes the driver races in.
	/// </summary>
	public class Persona : IPersona
	{
		public PersonaId id { get; set; }
		public string driverName { get; set; }
		public string carNumberString { get; set; }
		public string twitterHandle { get; set; }
		public TeamId teamId { get; set; }
		public List<CarAppearance> appearances { get; set; }
	}

	/// <summary>
	/// The player's own driver in a team's free seat; every one is the same persona.
	/// </summary>
	public class CustomPlayerPersona : IPersona
	{
		public static readonly PersonaId CUSTOM_PERSONA_ID = new PersonaId("CUSTOM");

		public PersonaId id { get { return CUSTOM_PERSONA_ID; } }
		public string driverName { get { return DORNEMEX.GameState.GSProxy.GetPlayerName(0); } }
		public string carNumberString { get { return ""; } }
		public string twitterHandle { get { return DORNEMEX.GameState.GSProxy.GetPlayerName(0); } }
	}

	public interface IPersonaList
	{
		IPersona GetById(PersonaId id);
	}

	public class SimplePersonaList : IPersonaList
	{
		readonly List<IPersona> m_personas;

		public SimplePersonaList(List<IPersona> personas) { m_personas = personas; }

		public IPersona GetById(PersonaId id) { return m_personas.Find(p => p.id == id); }
	}
}
