/*
 * Runs the non-career chase standings screen for the current season only. The league toggle prompt
 * is hidden because there is no league cycling. On transition on it sends the player id, then the
 * display data built from the game state's season progress. The input loop matches the career
 * handler without ALT1; ALT2 leaves with POINTS.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DORNEMEX.GameState;
using DORNEMEX.UI.MachUI;
using DORNEMEX.Types;
using MachInput = DORNEMEX.UI.MachUI.MachInput;


namespace DORNEMEX.UI.Screens.Common_SeasonStandings_Chase {

/// <summary>
/// next_state starts at BACK, the enum's first value, unless ALT2 sets POINTS.
/// </summary>
public class Common_SeasonStandings_ChaseReturn : HandlerReturn
{
	public enum STATE { BACK, POINTS } 
	public STATE next_state;
}
	
public class Common_SeasonStandings_ChaseHandler : AMachScreenHandler<Common_SeasonStandings_ChaseReturn>
{

	public Common_SeasonStandings_ChaseReturn retVal = new Common_SeasonStandings_ChaseReturn();

	public Common_SeasonStandings_ChaseHandler() : base(typeof(Common_SeasonStandings_Chase).ToString())
	{
		
	}

	protected override IEnumerator mach_transition_on() {
		// Only one league exists here, so the toggle prompt is always hidden.
		m_screen.DoImmediateAction("ShowLeagueButton", false);
		m_screen.DoImmediateAction("SetLeagueLogo", LeagueManager.Instance.GetCurrentLeagueInfo().logo);
		// Must precede SetDisplay so the player's row is marked.
		m_screen.DoImmediateAction("SetPlayer", GSProxy.gameState.GetSeasonProgress().GetPlayerParticipantId());
		SeasonDisplayInfo display_info = new SeasonDisplayInfo(GSProxy.gameState.GetSeasonProgressViewModel(),
																													GSProxy.gameState.GetSeasonProgress().GetSeasonInfo(),
																													DORNEMEX.Utility.SeasonProgressUtil.GetValidCurrentEventIndex()
		);

		m_screen.DoImmediateAction("SetDisplay", display_info);

		yield return base.mach_transition_on();
	}

	protected override IEnumerator mach_update()
	{
		bool should_exit = false;
		while (!should_exit) {
			bool did_yield = false;

			if (m_input_state.UP)
			{
			    yield return update_yield(m_screen.DoAction("SelectUp"), ref did_yield);
			}
			else if (m_input_state.DOWN)
			{
			    yield return update_yield(m_screen.DoAction("SelectDown"), ref did_yield);
			}
			else if (m_input_state.CANCEL_BTN) {
				should_exit = true;
			}
			else if (m_input_state.ACCEPT_BTN) {
				should_exit = true;
			}
			else if (m_input_state.ALT2_BTN) {
				retVal.next_state = Common_SeasonStandings_ChaseReturn.STATE.POINTS;
				SetReturnValue(retVal);

				should_exit = true;
			}

			// Waits a frame when no scroll action yielded this pass.
			if (!did_yield) {
				yield return null;
			}
		}

		yield break;
	}

	/// <summary>
	/// A fresh object, so its next_state is BACK.
	/// </summary>
	public override Common_SeasonStandings_ChaseReturn GetExitValue()
	{
		return new Common_SeasonStandings_ChaseReturn();
	}

}
}
