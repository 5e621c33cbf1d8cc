/*
 * Runs the career points standings screen. Showable leagues are every league the player is
 * involved in, with no chase filter. set_all_displays refreshes the player id, logo, chase flags
 * and standings for the shown league, so ALT2 moves to the chase view only when that league has a
 * chase not yet started. ALT1 cycles leagues in LeagueType order, wrapping to the first. mach_init
 * must run first to fill the league list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DORNEMEX.GameState;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Screens.Common_SeasonStandings_Chase;
using UnityEngine;
using DORNEMEX.Types;
using MachInput = DORNEMEX.UI.MachUI.MachInput;
using DORNEMEX.Utility;

namespace DORNEMEX.UI.Screens.Common_SeasonStandings_Points {
/// <summary>
/// league_selected tells the next screen which league to open, and is meaningful only with CHASE.
/// </summary>
public class Career_SeasonStandings_PointsReturn : HandlerReturn
{
	public enum STATE { BACK, CHASE }
	public STATE next_state;
	public LeagueType league_selected;
}

public class Career_SeasonStandings_PointsHandler : AMachScreenHandler<Career_SeasonStandings_PointsReturn>
{
	/// <summary>
	/// These two flags describe the league last passed to set_all_displays, and are read when ALT2
	/// is pressed.
	/// </summary>
	private bool m_has_chase = false;
	private bool m_is_in_chase = false;

	private LeagueType m_current_league;

	public Career_SeasonStandings_PointsReturn retVal = new Career_SeasonStandings_PointsReturn();

	private List<LeagueType> m_showable_leagues = new List<LeagueType>();

	public Career_SeasonStandings_PointsHandler(LeagueType selected_league) : base(typeof(Common_SeasonStandings_Points).ToString())
	{
		m_current_league = selected_league;
	}

	protected override void mach_init() {
		base.mach_init();

		initialize_showable_leagues();
	}

	protected override IEnumerator mach_transition_on() {
		set_all_displays(m_current_league);
		yield return base.mach_transition_on();
	}

	protected override IEnumerator mach_update() {
		// If the selected league is not showable, the index is -1: ALT2 then names that league,
		// still on screen, and ALT1 goes to the first in the list.
		int current_league_idx = m_showable_leagues.FindIndex((x) => (x == m_current_league));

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
				// Otherwise ALT2 is ignored and the loop keeps running.
				if (m_has_chase && !m_is_in_chase) {
					retVal.next_state = Career_SeasonStandings_PointsReturn.STATE.CHASE;
					// The league currently shown, or the requested one if it was not in the list.
					retVal.league_selected = current_league_idx < 0 ? m_current_league : m_showable_leagues[current_league_idx];
					SetReturnValue(retVal);

					should_exit = true;
				}
			}
			else if (m_input_state.ALT1_BTN && m_showable_leagues.Count > 1) {
				// Same wrap as the chase handler: the last index goes to 0, and -1 goes to 0.
				current_league_idx++;
				if (current_league_idx >= m_showable_leagues.Count) {
					current_league_idx = 0;
				}

				set_all_displays(m_showable_leagues[current_league_idx]);
			}

			if (!did_yield) {
				yield return null;
			}
		}

		yield break;
	}

	public override Career_SeasonStandings_PointsReturn GetExitValue() {
		return new Career_SeasonStandings_PointsReturn();
	}

	private ISeasonProgress get_season_progress(LeagueType league) {
		return get_career_progress().GetSeasonProgressByLeague(league);
	}

	private ICareerProgress get_career_progress() {
		return GSProxy.gameState.GetCareerProgress();
	}

	private void set_all_displays(LeagueType league) {
		ISeasonProgress progress = get_season_progress(league);

		// Sent before SetDisplay so the screen can mark the player's row.
		m_screen.DoImmediateAction("SetPlayerParticipant", progress.GetPlayerParticipantId());
		m_screen.DoImmediateAction("SetLeagueLogo", LeagueManager.Instance.GetLeagueInfo(league).logo);

		m_has_chase = progress.GetSeasonInfo().hasChase;
		m_is_in_chase = SeasonProgressUtil.IsSeasonInChase(progress);

		m_screen.DoImmediateAction("ShowChaseButton", m_has_chase && !m_is_in_chase);

		// The screen can only hide this prompt, so with two or more leagues it keeps its default
		// visibility.
		if (m_showable_leagues.Count < 2) {
			m_screen.DoImmediateAction("HideLeagueButton");
		}

		m_screen.DoImmediateAction("SetDisplay", get_career_progress().GetSeasonProgressViewModelByLeague(league));
	}

	private void initialize_showable_leagues() {
		// Unlike the chase handler, no chase check is applied here; every involved league is
		// listed.
		for (int i = ((int)LeagueType.CrateRacing); i <= ((int)LeagueType.NationalSeries); i++) {
			LeagueType lt = (LeagueType)i;

			if (SeasonStandingsUtil.IsPlayerInvolvedInLeague(lt)) {
				m_showable_leagues.Add(lt);
			}
		}
	}
}

}
