/*
 * Displays the career contract choice: a horizontal menu of driver slots across the current
 * league's teams, with team logo, stars, car number, per-race pay, league logos and a career
 * status summary. The handler owns the data. It stores a preselection with SetPreSelected, sends
 * the full button list with CreateButtons, then reads GetSelectedPayload and pushes SetTeamDisplay
 * and ShowCustomButton whenever the selection changes. League and season text come from
 * LeagueManager and the career progress at init, and set_league runs again when the buttons are
 * built.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using DORNEMEX;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.GameState;
using DORNEMEX.UI.MachUI;
using DORNEMEX.Types;
using DORNEMEX.UI.Screens.Step5b_CareerTeamSelect;
using DORNEMEX.Utility;

using UnityEngine.UI;



using DORNEMEX.UI.ElementControllers.MachElementControllers;


namespace DORNEMEX.UI.Screens.Career_ContractSelection {
	public class Career_ContractSelection : AMachScreen {
		[SerializeField]
		private Mach_CareerStatusDisplay m_career_status_display;
		[SerializeField]
		private MachDriverIdHorizontalMenuController m_driver_menu;
		[SerializeField]
		private Image[] m_league_logo;
		[SerializeField]
		private Image m_team_logo;
		[SerializeField]
		private StarDisplay m_stars;
		[SerializeField]
		private Text m_season_year;
		[SerializeField]
		private Image m_car_number;
		[SerializeField]
		private Text m_payout_side;
		[SerializeField]
		private Text m_payout_main;
		[SerializeField]
		private MUI_ButtonPrompt m_custom_button;
		[SerializeField]
		private Animator m_anim;
		/// <summary>
		/// Static fields keep their values across every instance of this screen, so
		/// m_pre_selected_team_params holds the last value stored by set_preselected_persona when
		/// any later instance builds its buttons.
		/// </summary>
		private static LeagueType m_current_league;
		private static IPersonaList m_persona_list;
		private static TeamJoinParams m_pre_selected_team_params;
		private const string ANIM_TRANSITION_ON = "On";
		private const string ANIM_TRANSITION_OFF = "Off";

		#region private methods
		private IEnumerator select_left() {
			yield return m_driver_menu.SelectLeft();
		}
		private IEnumerator select_right() {
			yield return m_driver_menu.SelectRight();
		}
		private TeamJoinParams get_selected_payload() {
			return m_driver_menu.GetSelectedPayload<TeamJoinParams>();
		}
		/// <summary>
		/// Runs as the SetTeamDisplay coroutine action. Both payout labels get the same text. The
		/// long overload of MakeCashString turns 12500 into "$12,500" under a culture that groups
		/// digits with commas, and it prefixes negative amounts with "-$".
		/// </summary>
		private IEnumerator adjust_team_display( TeamDisplayStruct team_display ) {
			m_team_logo.sprite = team_display.team_logo;
			// The stars compare the team rating with the player's rank in the league that
			// set_league stored.
			m_stars.SetStars( team_display.team_rating, get_career_progress().GetCareerPlayerState().GetPlayerRank( m_current_league ) );
			string amount_string = StringUtil.MakeCashString( team_display.team_payout );
			m_payout_side.text = amount_string + " Per Race";
			m_payout_main.text = amount_string + " Per Race";
			m_car_number.sprite = team_display.car_number;
			yield break;
		}
		/// <summary>
		/// Stores the league in the static m_current_league, which adjust_team_display later uses
		/// for the player rank, and puts that league's logo on every league image.
		/// </summary>
		private void set_league() {
            m_current_league = LeagueManager.Instance.GetCurrentLeagueInfo().leagueType;
			Sprite league_sprite = LeagueManager.Instance.GetLeagueInfo( m_current_league ).logo;
			foreach ( Image logo in m_league_logo ) {
				logo.sprite = league_sprite;
			}
		}

		#region make menu elements methods
		MachTwoLineMenuDataElement make_data_element( string label, string label2, TeamJoinParams payload ) {
			return make_data_element( label, label2, payload, true, true, true );
		}
		MachTwoLineMenuDataElement make_data_element( string label, string label2, TeamJoinParams payload, bool is_enabled, bool is_selectable, bool is_visible ) {
			MachTwoLineMenuDataElement element = new MachTwoLineMenuDataElement( label, label2, is_enabled, is_selectable, is_visible );
			element.SetPayload( payload );
			return element;
		}
		#endregion
		#endregion

		#region AMachScreen overrides
		/// <summary>
		/// Runs the base transition first, then this screen's own Animator state "On", then the
		/// driver menu; transition off uses the same order with "Off".
		/// </summary>
		protected override IEnumerator mach_transition_on() {
			yield return base.mach_transition_on();

			// Handle local animations
			DORNEMEXAnimator transition_on = new DORNEMEXAnimator(this.m_anim, ANIM_TRANSITION_ON);
			yield return m_anim_system.PlayTransition( transition_on );

			yield return m_driver_menu.TransitionOn();
		}

		protected override IEnumerator mach_transition_off() {
			yield return base.mach_transition_off();

			// Handle local animations
			DORNEMEXAnimator transition_off = new DORNEMEXAnimator(this.m_anim, ANIM_TRANSITION_OFF);
			yield return m_anim_system.PlayTransition( transition_off );

			yield return m_driver_menu.TransitionOff();
		}

		/// <summary>
		/// Handlers are registered here, before the handler can send CreateButtons or ask for the
		/// selected payload.
		/// </summary>
		protected override void mach_init() {
			set_league();

			m_msg_handler_registry.RegisterAction("SelectLeft", new MessageHandlerRegistry.CrtAction(select_left));
			m_msg_handler_registry.RegisterAction("SelectRight", new MessageHandlerRegistry.CrtAction(select_right));
			
			m_msg_handler_registry.RegisterAction<TeamDisplayStruct>("SetTeamDisplay", new MessageHandlerRegistry.CrtAction<TeamDisplayStruct>(adjust_team_display));
			
			m_msg_handler_registry.RegisterImmediateAction<TeamJoinParams>("SetPreSelected", new Action<TeamJoinParams>( set_preselected_persona ) );
			m_msg_handler_registry.RegisterImmediateAction<List<ButtonInfo>>("CreateButtons", new Action<List<ButtonInfo>>( create_buttons ) );
			m_msg_handler_registry.RegisterImmediateAction<bool>( "ShowCustomButton", new Action<bool>( show_custom_button ) );
			
			m_msg_handler_registry.RegisterRequest<TeamJoinParams>("GetSelectedPayload", new Func<TeamJoinParams>(get_selected_payload));

			m_season_year.text = "Season " + GSProxy.gameState.GetCareerProgress().GetCurrentSeasonCount();

			fill_in_place_display();
		}
		#endregion
		static private ICareerProgress get_career_progress() {
			return GSProxy.gameState.GetCareerProgress();
		}

		private void set_preselected_persona( TeamJoinParams pre_selected ) {
			m_pre_selected_team_params = pre_selected;
		}

		/// <summary>
		/// SetPreSelected must run first if there is a preselection. The slot label goes in as the
		/// first line and the team as the second. A button whose team and replaced driver both
		/// match the preselection becomes the starting selection, using the id of an element built
		/// from the same arguments. With no match the first button is used, so an empty list throws
		/// on the index access.
		/// </summary>
		private void create_buttons( List<ButtonInfo> list_of_buttons ) {
			set_league();
			// Convert to MachTwoLineMenuDataElements
			List<MachTwoLineMenuDataElement> data_elements = new List<MachTwoLineMenuDataElement>();
			
			string cur_selected = null;
			
			foreach ( ButtonInfo button in list_of_buttons ) {
				data_elements.Add( make_data_element( button.driver_slot_label, button.team_label, button.button_payload ) );
			
				if ( m_pre_selected_team_params.team_to_join == button.button_payload.team_to_join &&
					    m_pre_selected_team_params.driver_to_replace == button.button_payload.driver_to_replace ) {
					cur_selected = make_data_element( button.driver_slot_label, button.team_label, button.button_payload ).GetId();
				}
			}
			
			if ( cur_selected == null ) {
				cur_selected = data_elements[0].GetId();
			}
			
			m_driver_menu.Initialize( data_elements, cur_selected, m_anim_system );
		}

		private void show_custom_button( bool show ) {
			m_custom_button.SetHidden( !show );
		}

		
		/// <summary>
		/// Passes the current season count as the year, along with money, fans and momentum from
		/// the player state.
		/// </summary>
		private void fill_in_place_display() {
			ICareerProgress progress = get_career_progress();
			ICareerPlayerState state = progress.GetCareerPlayerState();
			long fans = state.GetFans();
			long money = state.GetMoney(); 
			int year = get_career_progress().GetCurrentSeasonCount();

			m_career_status_display.SetData(year, money, fans, state.HasMomentum());
		}
	}
}
