/*
 * Tracks which series is being played, starting at CUP, and answers series, driver and event
 * lookups from the loaded game data. Driver and event lookups search every series, not just the
 * current one.
 */
using System.Collections;
using DORNEMEX.GameState;
using DORNEMEX.Types;

namespace DORNEMEX
{
	public interface ILeagueManager
	{
		ILeagueInfo GetLeagueInfo(LeagueType league);
		ILeagueInfo GetCurrentLeagueInfo();
		IEnumerator SetCurrentLeague(LeagueType league);
		bool CurrentLeagueMatches(LeagueType league);
		IPersona GetPersonaFromAnyLeagueByPersonaId(PersonaId id);
		IEventInfo GetEventInfoFromAnyLeagueByEventId(EventId id);
	}

	/// <summary>
	/// The series of the game data, and the one being played.
	/// </summary>
	public class LeagueManager : BaseMonoSingleton<LeagueManager, ILeagueManager>, ILeagueManager
	{
		LeagueType m_current_league = LeagueType.CUP;

		/// <summary>
		/// Null when the loaded data has no league of that type.
		/// </summary>
		public ILeagueInfo GetLeagueInfo(LeagueType league) { return GameDataProvider.loaded.leagues.Find(l => l.leagueType == league); }

		public ILeagueInfo GetCurrentLeagueInfo() { return GetLeagueInfo(m_current_league); }

		/// <summary>
		/// This is an iterator, so the assignment runs only once the caller starts enumerating it,
		/// for example by yielding on it or starting it as a coroutine; a bare call changes
		/// nothing.
		/// </summary>
		public IEnumerator SetCurrentLeague(LeagueType league)
		{
			m_current_league = league;
			yield break;
		}

		public bool CurrentLeagueMatches(LeagueType league) { return m_current_league == league; }

		public IPersona GetPersonaFromAnyLeagueByPersonaId(PersonaId id) { return GameDataProvider.loaded.GetPersona(id); }

		public IEventInfo GetEventInfoFromAnyLeagueByEventId(EventId id) { return EventListUtil.GetEventInfo(id); }
	}
}
