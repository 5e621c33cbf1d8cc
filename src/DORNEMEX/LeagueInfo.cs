using System.Collections.Generic;
using System.Text.Json.Serialization;
using DORNEMEX.GameState;
using UnityEngine;

namespace DORNEMEX
{
	public interface ILeagueInfo
	{
		Sprite logo { get; }
		string shortName { get; }
		string fullName { get; }
		LeagueType leagueType { get; }
	}

	/// <summary>
	/// One series as the game data holds it: its drivers, teams and season.
	/// </summary>
	public class LeagueInfo : ILeagueInfo
	{
		[JsonIgnore] public Sprite logo { get; set; } = new Sprite();
		public string shortName { get; set; }
		public string fullName { get; set; }
		public LeagueType leagueType { get; set; }
		public List<Persona> personas { get; set; }
		public List<TeamDisplay> teams { get; set; }
		public SeasonInfo season { get; set; }
	}
}
