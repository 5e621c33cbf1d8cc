/*
 * Runs the career version of the chase standings screen. At init it builds the list of leagues the
 * player is involved in that have a chase which has not yet started. On transition on it fills the
 * screen for the requested league through named immediate actions. It then loops on input: UP and
 * DOWN scroll the list, CANCEL and ACCEPT leave with the default return, ALT2 leaves asking for
 * the points view, and ALT1 cycles through the showable leagues. mach_init must run before the
 * other overrides, because they read m_showable_leagues.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DORNEMEX.UI.MachUI;
using DORNEMEX.GameState;
using DORNEMEX.Types;
using MachInput = DORNEMEX.UI.MachUI.MachInput;
using DORNEMEX.Utility;

namespace DORNEMEX.UI.Screens.Common_SeasonStandings_Chase {

	public class Career_SeasonStandings_ChaseHandler : AMachScreenHandler<Career_SeasonStandings_ChaseReturn> {

		/// <summary>
		/// League the caller asked for, shown first. ALT1 cycling never changes it; the update loop
		/// tracks the shown league by index instead.
		/// </summary>
		private LeagueType m_current_league;
		/// <summary>
		/// Filled once in mach_init, in LeagueType order, so ALT1 cycles leagues in that order.
		/// </summary>
		private List<LeagueType> m_showable_leagues = new List<LeagueType>();

		/// <summary>
		/// Only handed to SetReturnValue on ALT2; CANCEL and ACCEPT leave it untouched.
		/// </summary>
		public Career_SeasonStandings_ChaseReturn retVal = new Career_SeasonStandings_ChaseReturn();

		/// <summary>
		/// Uses the same Common_SeasonStandings_Chase screen as the non-career handler; only the
		/// data source differs.
		/// </summary>
		public Career_SeasonStandings_ChaseHandler(LeagueType desired_league) : base(typeof(Common_SeasonStandings_Chase).ToString())
		{
			m_current_league = desired_league;
		}

		protected override void mach_init() {
			base.mach_init();

			initialize_showable_leagues();
		}

		protected override IEnumerator mach_transition_on() {
			// set_all_displays sends SetPlayer again for the same league, so the player id is set
			// before SetDisplay marks rows.
			m_screen.DoImmediateAction("SetPlayer", GSProxy.gameState.GetCareerProgress().GetSeasonProgressByLeague(m_current_league).GetPlayerParticipantId());

			set_all_displays(m_current_league);
			
			yield return base.mach_transition_on();
		}

		protected override IEnumerator mach_update() {
			// -1 when the requested league was filtered out: ALT2 then names that league, still on
			// screen, and ALT1 goes to the first in the list.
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
					retVal.next_state = Career_SeasonStandings_ChaseReturn.STATE.POINTS;
					retVal.league_selected = current_league_idx < 0 ? m_current_league : m_showable_leagues[current_league_idx];
					SetReturnValue(retVal);

					should_exit = true;
				}
				else if (m_input_state.ALT1_BTN && m_showable_leagues.Count > 1) {
					// Wraps to the front, e.g. with three leagues the index goes 2 → 3 → 0.
					// Starting from -1 it lands on 0.
					current_league_idx++;
					if (current_league_idx >= m_showable_leagues.Count) {
						current_league_idx = 0;
					}

					set_all_displays(m_showable_leagues[current_league_idx]);
				}

				// With no action coroutine yielded this pass, wait one frame so the loop does not
				// spin inside a single frame.
				if (!did_yield) {
					yield return null;
				}
			}

			yield break;
		}

		/// <summary>
		/// Returns a fresh default object rather than retVal.
		/// </summary>
		public override Career_SeasonStandings_ChaseReturn GetExitValue() {
			return new Career_SeasonStandings_ChaseReturn();
		}


		/// <summary>
		/// Order matters: the screen marks the player's row by the id stored through SetPlayer, so
		/// that message has to precede SetDisplay.
		/// </summary>
		private void set_all_displays(LeagueType league) {
			m_screen.DoImmediateAction("SetLeagueLogo", LeagueManager.Instance.GetLeagueInfo(league).logo);

			ISeasonProgress progress = get_career_progress().GetSeasonProgressByLeague(league);
			m_screen.DoImmediateAction("SetPlayer", progress.GetPlayerParticipantId());

			SeasonDisplayInfo info = new SeasonDisplayInfo(
				get_career_progress().GetSeasonProgressViewModelByLeague(league),
				progress.GetSeasonInfo(),
				SeasonProgressUtil.GetValidCurrentEventIndex(progress)
			);

			m_screen.DoImmediateAction("SetDisplay", info);

			// The toggle prompt is visible only when ALT1 has another league to switch to.
			m_screen.DoImmediateAction("ShowLeagueButton", m_showable_leagues.Count > 1);
		}

		private ICareerProgress get_career_progress() {
			return GSProxy.gameState.GetCareerProgress();
		}

		private void initialize_showable_leagues() {
			// Walks every LeagueType value from CrateRacing to NationalSeries inclusive, as
			// integers, so the range relies on the enum's numeric order.
			for (int i = (int)LeagueType.CrateRacing; i <= (int)LeagueType.NationalSeries; i++) {
				ISeasonProgress progress = get_career_progress().GetSeasonProgressByLeague((LeagueType)i);

				// The progress null check keeps IsSeasonInChase from receiving null. Leagues
				// without a chase, or already in it, are left out of this list.
				if (SeasonStandingsUtil.IsPlayerInvolvedInLeague((LeagueType)i) && progress != null && progress.GetSeasonInfo().hasChase && !SeasonProgressUtil.IsSeasonInChase(progress)) {
					m_showable_leagues.Add((LeagueType)i);
				}
			}
		}
		
	}

}
