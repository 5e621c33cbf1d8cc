using System.Collections.Generic;
using System.Text.Json.Serialization;
using UnityEngine;

namespace DORNEMEX.GameState
{
	/// <summary>
	/// A team of a series: at most four drivers, named in the data by their ids.
	/// </summary>
	public class TeamDisplay
	{
		[JsonInclude] public TeamId id;
		[JsonInclude] public string teamName;
		[JsonIgnore] public Sprite teamLogo = new Sprite();
		[JsonInclude] public int ranking;
		[JsonInclude] public long payout;
		[JsonInclude] public string description;
		[JsonInclude] public List<PersonaId> memberIds;
		[JsonIgnore] public List<IPersona> members;
		[JsonInclude] public LeagueType league;
	}
}
