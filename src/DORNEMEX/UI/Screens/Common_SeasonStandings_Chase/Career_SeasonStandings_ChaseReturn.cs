/*
 * Career standings result: the next state to go to and the league that was selected.
 */
using DORNEMEX.UI.MachUI;


namespace DORNEMEX.UI.Screens.Common_SeasonStandings_Chase
{
	public class Career_SeasonStandings_ChaseReturn : HandlerReturn
	{
		public enum STATE
		{
			BACK,
			POINTS,
		}

		public STATE next_state;

        public LeagueType league_selected;
	}
}
