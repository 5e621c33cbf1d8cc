/*
 * Runs the non-career points standings screen for the current season. On transition on it sends
 * the player id and logo, and works out once whether the season has a chase not yet started, which
 * both shows the chase prompt and gates ALT2. The league prompt is always hidden. UP and DOWN call
 * ClearInput before starting the scroll action, unlike the chase handlers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DORNEMEX.GameState;
using DORNEMEX.UI.MachUI;
using DORNEMEX.Types;
using MachInput = DORNEMEX.UI.MachUI.MachInput;

namespace DORNEMEX.UI.Screens.Common_SeasonStandings_Points {
/// <summary>
/// next_state is BACK unless ALT2 leaves with CHASE.
/// </summary>
public class Common_SeasonStandings_PointsReturn : HandlerReturn
{
	public enum STATE { BACK, CHASE }
	public STATE next_state;
}

public class Common_SeasonStandings_PointsHandler : AMachScreenHandler<Common_SeasonStandings_PointsReturn>
{
	private bool m_has_chase = false;
	private bool m_is_in_chase = false;

	public Common_SeasonStandings_PointsReturn retVal = new Common_SeasonStandings_PointsReturn();

	public Common_SeasonStandings_PointsHandler() : base(typeof(Common_SeasonStandings_Points).ToString())
	{
		
	}

	protected override IEnumerator mach_transition_on() {
		ISeasonProgress season_progress = get_season_progress();
		m_screen.DoImmediateAction("SetPlayerParticipant", season_progress.GetPlayerParticipantId());
		m_screen.DoImmediateAction("SetLeagueLogo", LeagueManager.Instance.GetCurrentLeagueInfo().logo);

		// Computed once, since this handler never changes league.
		m_has_chase = season_progress.GetSeasonInfo().hasChase;
		m_is_in_chase = DORNEMEX.Utility.SeasonProgressUtil.IsSeasonInChase(season_progress);

		m_screen.DoImmediateAction("ShowChaseButton", m_has_chase && !m_is_in_chase);
		m_screen.DoImmediateAction("HideLeagueButton");

		m_screen.DoImmediateAction("SetDisplay", GSProxy.gameState.GetSeasonProgressViewModel());
		yield return base.mach_transition_on();
	}

	protected override IEnumerator mach_update() {
		bool should_exit = false;
		while (!should_exit) {
			bool did_yield = false;

			if (m_input_state.UP)
			{
				ClearInput();
				yield return update_yield(m_screen.DoAction("SelectUp"), ref did_yield);
			}
			else if (m_input_state.DOWN)
			{
				ClearInput();
				yield return update_yield(m_screen.DoAction("SelectDown"), ref did_yield);
			}
			else if (m_input_state.CANCEL_BTN) {
				should_exit = true;
			}
			else if (m_input_state.ACCEPT_BTN) {
				should_exit = true;
			}
			else if (m_input_state.ALT2_BTN) {
				// Otherwise ALT2 is ignored and the loop continues.
				if (m_has_chase && !m_is_in_chase) {
					retVal.next_state = Common_SeasonStandings_PointsReturn.STATE.CHASE;
					SetReturnValue(retVal);

					should_exit = true;
				}
			}

			// Without a yielded scroll action, waits one frame before polling input again.
			if (!did_yield) {
				yield return null;
			}
		}

		yield break;
	}

	/// <summary>
	/// A fresh object, so its next_state is BACK.
	/// </summary>
	public override Common_SeasonStandings_PointsReturn GetExitValue() {
		return new Common_SeasonStandings_PointsReturn();
	}

	private ISeasonProgress get_season_progress() {
		return GSProxy.gameState.GetSeasonProgress();
	}

}
}
