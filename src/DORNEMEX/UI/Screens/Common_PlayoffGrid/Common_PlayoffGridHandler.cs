/*
 * Shows the playoff grid outside career mode. It fills the grid from the game state's current
 * season progress and view model and keeps the league button hidden. Cancel exits, and left and
 * right scroll.
 */
using System.Collections;
using System.Collections.Generic;

using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Common_PlayoffGrid
{
	public class Common_PlayoffGridReturn : HandlerReturn
	{

	}
	
	public class Common_PlayoffGridHandler : AMachScreenHandler<Common_PlayoffGridReturn>
	{
		public Common_PlayoffGridReturn retVal = new Common_PlayoffGridReturn();
		public Common_PlayoffGridHandler() : base(typeof(Common_PlayoffGrid).ToString())
		{
		}
		

		
		protected override IEnumerator mach_transition_on ()
		{
			var inputParams = new GridParams(GameState.GSProxy.gameState.GetSeasonProgress(), GameState.GSProxy.gameState.GetSeasonProgressViewModel());
			m_screen.DoImmediateAction<GridParams>("InitializeCards", inputParams);

            // no showdown
            m_screen.DoImmediateAction<bool>("ShowLeagueButton", false);

			yield return base.mach_transition_on ();
		}
		
		protected override IEnumerator mach_update ()
		{
			bool should_exit = false;
			while (!should_exit)
			{
				if (m_input_state.CANCEL_BTN)
				{
					// Cancel doesn't clear input or set a return value. The loop still yields once
					// before it ends.
					should_exit = true;
				}
				else if (m_input_state.LEFT)
				{
					yield return m_screen.DoAction ("ScrollLeft");
				}
				else if (m_input_state.RIGHT)
				{
					yield return m_screen.DoAction ("ScrollRight");
				}				
		
				yield return null;
			}
		}
		
		public override Common_PlayoffGridReturn GetExitValue ()
		{
			return new Common_PlayoffGridReturn ();
		}
	}
}
