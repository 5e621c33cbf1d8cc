/*
 * Unity screen listing every participant sorted by points in a scrolling list. Row visuals are
 * created once, lazily, at the controller's visible size on the first SetDisplay, and reused
 * afterwards. Handlers drive it through registered messages. SetPlayerParticipant must precede
 * SetDisplay so the player's row is marked and chosen as the starting row. The chase prompt can be
 * shown or hidden, but the league prompt can only be hidden.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using DORNEMEX.GameState;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Common_SeasonStandings_Points {
public class Common_SeasonStandings_Points : AMachScreen {
	
	[SerializeField] private Image m_league_logo;
	[SerializeField] private MachResultsVerticalMenuController m_list_controller;
	[SerializeField] private MachVerticalResultsVisualElement m_button_prefab;
	[SerializeField] private Transform m_button_attach_point;
	[SerializeField] private MUI_ButtonPrompt m_chase_standings_button;
	[SerializeField] private MUI_ButtonPrompt m_league_button;
	private List<MachVerticalResultsVisualElement> m_list_of_visuals = new List<MachVerticalResultsVisualElement>();
	private ParticipantId m_our_participant_id;

	private MachVerticalResultsVisualElement instantiate_vertical_button() {
		MachVerticalResultsVisualElement butt = Object.Instantiate(m_button_prefab);
		butt.transform.SetParent(m_button_attach_point);
		butt.transform.localPosition = Vector3.zero;
		butt.transform.localScale = Vector3.one;
		return butt;
	}

	/// <summary>
	/// pointsPos is zero-based, so 0 shows "1". Playoff points follow the same "--" rule as the
	/// chase screen.
	/// </summary>
	private MachResultsDataElement create_data_element(SPParticipantStandingsDisplayRow result_info) {
		int finished_position = result_info.pointsPos + 1;
		bool no_points = result_info.playoffPoints == 0 && !result_info.playoffPointEligible;
		string playoff_points = no_points ? "--" : result_info.playoffPoints.ToString();
		return new MachResultsDataElement(result_info.driverName, finished_position.ToString(), result_info.championshipPoints.ToString(), result_info.winTotal.ToString(), playoff_points, result_info.driverNumberImg, result_info.participantId == m_our_participant_id);
	}

	private void create_visual_elements() {
		// The pool size comes from the controller's visible size, not from the number of
		// standings.
		for (int i = 0; i < m_list_controller.GetVisibleListSize(); i++ ) {
			m_list_of_visuals.Add(instantiate_vertical_button());
		}
	}

	private void initialize_controller(ISeasonProgressViewModel sp_view_model) {
		List<MachResultsDataElement> l_data = new List<MachResultsDataElement>();
		SPParticipantStandingsDisplayRow[] l_standings = sp_view_model.GetPointsSortedStandings();
		
		// Only the first SetDisplay builds rows; later calls, such as a league switch, reuse the
		// same visuals.
		if (m_list_of_visuals.Count < 1) {
			create_visual_elements();
		}

		// Falls back to the top row if the player is not found.
		int index_of_our_driver = 0;

		for (int i = 0; i < l_standings.Length; i++) {
			l_data.Add(create_data_element(l_standings[i]));

			if (l_standings[i].participantId == m_our_participant_id) {
				index_of_our_driver = i;
			}
		}

		// Requires at least one standings row.
		IMachMenuButtonDisplayable our_driver = l_data[index_of_our_driver];
		string first_driver = our_driver.GetId();
		m_list_controller.Initialize(l_data, m_list_of_visuals, first_driver, m_anim_system);
	}

	protected override void mach_init() {
		m_msg_handler_registry.RegisterAction("SelectUp", select_up);
		m_msg_handler_registry.RegisterAction("SelectDown", select_down);

		m_msg_handler_registry.RegisterImmediateAction<bool>("ShowChaseButton", show_chase_button);
		m_msg_handler_registry.RegisterImmediateAction("HideLeagueButton", hide_league_button);

		m_msg_handler_registry.RegisterImmediateAction<Sprite>("SetLeagueLogo", set_league_logo);

		m_msg_handler_registry.RegisterImmediateAction<ParticipantId>("SetPlayerParticipant", set_player_participant_id);

		// SetDisplay passes the view model straight to initialize_controller.
		m_msg_handler_registry.RegisterImmediateAction<ISeasonProgressViewModel>("SetDisplay", initialize_controller);
	}

	private void set_league_logo(Sprite logo) {
		m_league_logo.sprite = logo;
	}

	private IEnumerator select_up() {
		yield return m_list_controller.ShiftWindowUp();
	}
	
	private IEnumerator select_down() {
		yield return m_list_controller.ShiftWindowDown();
	}

	private void show_chase_button(bool show) {
		m_chase_standings_button.SetHidden(!show);
	}

	/// <summary>
	/// There is no show counterpart.
	/// </summary>
	private void hide_league_button() {
		m_league_button.SetHidden(true);
	}

	private void set_player_participant_id(ParticipantId player) {
		m_our_participant_id = player;
	}

	protected override IEnumerator mach_transition_on() {
		yield return m_list_controller.TransitionOn();
	}

	protected override IEnumerator mach_transition_off() {
		yield return m_list_controller.TransitionOff();
	}
}
}
