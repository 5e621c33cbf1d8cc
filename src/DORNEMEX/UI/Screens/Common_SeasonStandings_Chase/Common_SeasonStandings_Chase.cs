/*
 * Unity screen that shows chase standings. It holds a scrolling list of up to ten rows for the
 * drivers in the relevant chase bracket and two side panels listing what drivers need in points
 * and in wins. Handlers drive it only through the named messages registered in mach_init.
 * SetPlayer must come before SetDisplay, since rows are compared against the stored participant
 * id. SetDisplay resizes a pool of row visuals, initializes the list controller on the player's
 * row, and refills both side panels. Side displays stay hidden until transition on.
 */
using System.Collections;
using DORNEMEX.GameState;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.Utility;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

namespace DORNEMEX.UI.Screens.Common_SeasonStandings_Chase {
public class Common_SeasonStandings_Chase : AMachScreen {
	
	[SerializeField] private Image m_league_logo;
	[SerializeField] private MachResultsVerticalMenuController m_list_controller;
	[SerializeField] private MachVerticalResultsVisualElement m_button_prefab;
	[SerializeField] private Transform m_button_attach_point;
	[SerializeField] private GameObject[] m_side_displays;
	[SerializeField] private MachVerticalResultsVisualElement_Short[] m_needs_wins;
	[SerializeField] private MachVerticalResultsVisualElement_Short[] m_needs_points;
	[SerializeField] private MUI_ButtonPrompt m_league_toggle_button;
	/// <summary>
	/// Pool of row visuals kept across SetDisplay calls; grown or shrunk to the visible list size
	/// each time.
	/// </summary>
	private List<MachVerticalResultsVisualElement> m_list_of_visuals = new List<MachVerticalResultsVisualElement>();
	/// <summary>
	/// Set by the SetPlayer message. Until then it holds the default value, so no row matches the
	/// player.
	/// </summary>
	private ParticipantId m_our_participant_id;

	/// <summary>
	/// Cap on rows shown at once; longer lists scroll through the controller window.
	/// </summary>
	private const int MAX_VIEWABLE_SIZE = 10;

	[SerializeField] private Animator m_anim;
	private const string ANIM_TRANSITION_ON = "TransitionOn";
	private const string ANIM_TRANSITION_OFF = "TransitionOff";

	/// <summary>
	/// Parents the new row under the attach point and resets local position and scale, so layout
	/// comes from the parent.
	/// </summary>
	private MachVerticalResultsVisualElement instantiate_vertical_button() {
		MachVerticalResultsVisualElement butt = Object.Instantiate(m_button_prefab);
		butt.transform.SetParent(m_button_attach_point);
		butt.transform.localPosition = Vector3.zero;
		butt.transform.localScale = Vector3.one;
		return butt;
	}

	/// <summary>
	/// bracketPos is zero-based, so bracketPos 0 shows "1". Playoff points show "--" only when they
	/// are zero and the driver is not eligible; an eligible driver with zero points shows "0".
	/// </summary>
	private MachResultsDataElement create_data_element(SPParticipantStandingsDisplayRow result_info) {
		int finished_position = result_info.bracketPos + 1;
		bool no_points = result_info.playoffPoints == 0 && !result_info.playoffPointEligible;
		string playoff_points = no_points ? "--" : result_info.playoffPoints.ToString();
		return new MachResultsDataElement(result_info.driverName, finished_position.ToString(), result_info.championshipPoints.ToString(), result_info.winTotal.ToString(), playoff_points, result_info.driverNumberImg, result_info.participantId == m_our_participant_id);
	}

	private void initialize_controller(ISeasonProgressViewModel sp_vm, ISeasonInfo season_info, int current_event) {
		List<MachResultsDataElement> l_data = new List<MachResultsDataElement>();
		SPParticipantStandingsDisplayRow[] l_standings = sp_vm.GetChaseSortedStandings();

		// Looks at the bracket after the current event's one, clamped down to the last bracket.
		// For example, with 3 brackets and the current event in bracket 2, the index goes 2+1 = 3,
		// then the loop brings it back to 2.
		int bracket_idx = season_info.seasonEventList[current_event].seasonBracketIdx + 1;

		while (bracket_idx >= season_info.seasonBracketList.Count) {
			bracket_idx--;
		}

		// Only the first numChaseDrivers entries of the chase-sorted standings become rows, so the
		// standings array must hold at least that many.
		var chase_standing_size = season_info.seasonBracketList[bracket_idx].numChaseDrivers;

		// Stays 0 when the player is not among the chase drivers, so the list then opens on the
		// top row.
		int index_of_our_driver = 0;

		for (int i = 0; i < chase_standing_size; i++) {
			l_data.Add(create_data_element(l_standings[i]));

			if (l_standings[i].participantId == m_our_participant_id) {
				index_of_our_driver = i;
			}
		}

		// For example, 12 chase drivers give 10 visible rows, and 6 give 6.
		var list_size = DORNEMEXMath.iMin(MAX_VIEWABLE_SIZE, l_data.Count);
		m_list_controller.SetVisibleListSize(list_size);

		if (m_list_of_visuals.Count < list_size) {
			for (int i = m_list_of_visuals.Count; i < list_size; i++) {
				m_list_of_visuals.Add(instantiate_vertical_button());
			}
		}
		else if (m_list_of_visuals.Count > list_size) {
			// Destroys the surplus from the end. For example, a pool of 10 shrinking to 6 destroys
			// entries 9 down to 6, then RemoveRange drops those 4 references.
			for (int i = m_list_of_visuals.Count - 1; i >= list_size; i--) {
				Object.Destroy(m_list_of_visuals[i].gameObject);
			}

			m_list_of_visuals.RemoveRange(list_size, m_list_of_visuals.Count - list_size);
		}
		

		// Requires at least one chase row; the player's row id tells the controller where the
		// window starts.
		IMachMenuButtonDisplayable our_driver = l_data[index_of_our_driver];
		string first_driver = our_driver.GetId();
		m_list_controller.Initialize(l_data, m_list_of_visuals, first_driver, m_anim_system);
	}

	/// <summary>
	/// Fills one side panel with up to min(rows, slots) entries. While the player has not yet
	/// appeared, reaching the panel's last slot triggers a search from that row onward for the
	/// player, and the player's row overwrites that slot. For example, with 5 slots and the player
	/// 8th, slots 0–3 show the top four and slot 4 shows the player.
	/// </summary>
	private void fill_in_displays(SPParticipantCriteriaNeededDisplayRow[] standings_display_info, bool is_points) {
		int display_count_max = DORNEMEXMath.iMin(standings_display_info.Length, is_points ? m_needs_points.Length : m_needs_wins.Length);
		bool has_reached_player_position = false;

		for (int i = 0; i < display_count_max; i++) {
			bool is_our_player = standings_display_info[i].participantId == m_our_participant_id;
			IMachMenuButtonDisplayable butt = new MachResultsDataElement(standings_display_info[i].driverName, is_points ? standings_display_info[i].pointsNeeded.ToString() : standings_display_info[i].winsNeeded.ToString(), standings_display_info[i].driverNumberImg, is_our_player);
			
			if (is_points) {
				m_needs_points[i].SetData(butt);
			} else {
				m_needs_wins[i].SetData(butt);
			}

			has_reached_player_position = has_reached_player_position || is_our_player;

			if (!has_reached_player_position) {
				// && binds tighter than ||, so this tests whether i is the last slot of whichever
				// panel is being filled.
				if (is_points && i == m_needs_points.Length - 1 || !is_points && i == m_needs_wins.Length - 1) {
					for (int j = i; j < standings_display_info.Length; j++) {
						if (standings_display_info[j].participantId == m_our_participant_id) {
							IMachMenuButtonDisplayable player_butt = new MachResultsDataElement(standings_display_info[j].driverName, is_points ? standings_display_info[j].pointsNeeded.ToString() : standings_display_info[j].winsNeeded.ToString(), standings_display_info[j].driverNumberImg, true);

							if (is_points) {
								m_needs_points[i].SetData(player_butt);
							} else {
								m_needs_wins[i].SetData(player_butt);
							}

							has_reached_player_position = true;
							break;
						}
					}
				}
			}
		}
			
	}

	/// <summary>
	/// Both panels are filled independently from their own need lists, which may order drivers
	/// differently.
	/// </summary>
	private void initialize_all_needs_displays(ISeasonProgressViewModel sp_vm) {
		fill_in_displays(sp_vm.GetCurrentNeedPointsList(), true);
		fill_in_displays(sp_vm.GetCurrentNeedWinsList(), false);
	}

	protected override void mach_init() {
		m_msg_handler_registry.RegisterImmediateAction<Sprite>("SetLeagueLogo", set_league_logo);
		m_msg_handler_registry.RegisterImmediateAction<ParticipantId>("SetPlayer", set_player_participant_id);
		m_msg_handler_registry.RegisterImmediateAction<SeasonDisplayInfo>("SetDisplay", set_displays);
		m_msg_handler_registry.RegisterImmediateAction<bool>("ShowLeagueButton", show_toggle_league_button);

		m_msg_handler_registry.RegisterAction("SelectUp", select_up);
		m_msg_handler_registry.RegisterAction("SelectDown", select_down);

		// Side displays are hidden here and only shown once transition on runs.
		foreach(GameObject go in m_side_displays) {
			go.SetActive(false);
		}
	}

	private IEnumerator select_up() {
		yield return m_list_controller.ShiftWindowUp();
	}

	private IEnumerator select_down() {
		yield return m_list_controller.ShiftWindowDown();
	}

	private void set_league_logo(Sprite logo) {
		m_league_logo.sprite = logo;
	}

	private void show_toggle_league_button(bool show) {
		m_league_toggle_button.SetHidden(!show);
	}

	private void set_player_participant_id(ParticipantId player) {
		m_our_participant_id = player;
	}

	private void set_displays(SeasonDisplayInfo display_info) {
		initialize_controller(display_info.viewModel, display_info.seasonInfo, display_info.currentEventIndex);
		initialize_all_needs_displays(display_info.viewModel);
	}

	/// <summary>
	/// Runs the base transition first, then reveals the side displays, starts the TransitionOn
	/// decoration, and waits on the list controller's own transition.
	/// </summary>
	protected override IEnumerator mach_transition_on() {
		yield return base.mach_transition_on();

		foreach(GameObject go in m_side_displays) {
			go.SetActive(true);
		}

		var transition_on = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_ON);
		m_anim_system.PlayDecoration(transition_on);

		yield return m_list_controller.TransitionOn();
	}

	protected override IEnumerator mach_transition_off() {
		yield return base.mach_transition_off();

		var transition_off = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_OFF);
		m_anim_system.PlayDecoration(transition_off);

		yield return m_list_controller.TransitionOff();
	}

}
}
