namespace DORNEMEX.UI.Screens.Step5b_CareerTeamSelect
{
	/// <summary>
	/// A seat in a team: the driver whose car the player takes, the team, and the team's place in
	/// the list of available teams. A struct, so a copy never set holds a null driver.
	/// </summary>
	public struct TeamJoinParams
	{
		public PersonaId driver_to_replace;
		public TeamId team_to_join;
		public int available_team_display_idx;

		public TeamJoinParams(PersonaId driver_to_replace, TeamId team_to_join, int available_team_display_idx)
		{
			this.driver_to_replace = driver_to_replace;
			this.team_to_join = team_to_join;
			this.available_team_display_idx = available_team_display_idx;
		}
	}
}
