/*
 * Fills and animates the incentive contract selection popup. It shows a header with the team logo,
 * the current place and the place needed for a better payout, plus a horizontal list of three
 * contract cards. The handler calls "InitializeDisplay" with an IncentiveOfferDisplay, which
 * builds one card per difficulty and hands them to the list controller. "SelectLeft" and
 * "SelectRight" are coroutine actions that move the list selection. The "GetSelectedPayload"
 * request returns the IncentiveId stored on the selected card.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using DORNEMEX.Utility;
using DORNEMEX.GameState;

using Elements_IncentiveListDataElement = DORNEMEX.UI.Elements.MachElements.MachIncentiveListDataElement;

namespace DORNEMEX.UI.Screens.Popups.Career_IncentiveSelection_Popup {
	public class Career_IncentiveSelection_Popup : DORNEMEX.UI.MachUI.AMachScreen {

		//--UI Components---------------------------------------------------------
		[SerializeField]
		private UnityEngine.UI.Image m_title_image;
		[SerializeField]
		private UnityEngine.UI.Text m_subtitle;
		[SerializeField]
		private ElementControllers.MachElementControllers.IncentiveContractSelectionHorizontalListController m_list_controller;
		[SerializeField]
		private UnityEngine.UI.Text m_current_place;
		[SerializeField]
		private UnityEngine.UI.Text m_higher_place_requirement;
		[SerializeField]
		private GameObject[] m_better_display_items;
		[SerializeField]
		private UnityEngine.Animator m_anim;
		//------------------------------------------------------------------------

		//Transition constants
		private const string ANIM_TRANSITION_ON = "TransitionOn";
		private const string ANIM_TRANSITION_OFF = "TransitionOff";

		private IEnumerator select_left() {
			yield return m_list_controller.SelectLeft();
		}

		private IEnumerator select_right() {
			yield return m_list_controller.SelectRight();
		}

		private void set_subtitle( string title ) {
			m_subtitle.text = title;
		}

		private IncentiveId get_selected_payload() {
			return m_list_controller.GetSelectedPayload<IncentiveId>();
		}

		private void init_display(IncentiveOfferDisplay incentive_offer) {
			m_title_image.sprite = incentive_offer.teamLogo;

			// Standings positions in the offer are zero-based, so one is added before formatting;
			// a currentStandingsPos of 0 is formatted from 1.
			m_current_place.text = StringUtil.MakeOrdinalString( incentive_offer.currentStandingsPos + 1 ) + " Place";
			// When a higher payout is reachable, only the requirement text is filled. Otherwise
			// every item in m_better_display_items is switched off; this method never switches
			// them back on.
			if( incentive_offer.canUpgradePayout ) {
				int position = incentive_offer.nextUpgradeStandingsPos + 1;
				m_higher_place_requirement.text = StringUtil.MakeOrdinalString( position ) + " Place";
			}
			else {
				foreach( GameObject better_display_item in m_better_display_items ) {
					better_display_item.SetActive( false );
				}
			}

			init_buttons( incentive_offer );
		}
      
		protected override void mach_init() {
			// Left and right are registered as actions that return enumerators, so the handler can
			// yield until the list's move finishes.
			m_msg_handler_registry.RegisterAction( "SelectLeft", select_left );
			m_msg_handler_registry.RegisterAction( "SelectRight", select_right );
			m_msg_handler_registry.RegisterImmediateAction<IncentiveOfferDisplay>( "InitializeDisplay", init_display );
			m_msg_handler_registry.RegisterImmediateAction<string>( "SetSubtitle", set_subtitle );

			// Registered as a request so the handler can read the selected card's IncentiveId
			// directly through GetValue.
			m_msg_handler_registry.RegisterRequest<IncentiveId>( "GetSelectedPayload", get_selected_payload );

		}

		protected override IEnumerator mach_transition_on() {
			yield return base.mach_transition_on();

			DORNEMEXAnimator transition_on = new DORNEMEXAnimator( m_anim, ANIM_TRANSITION_ON );
			yield return m_anim_system.PlayTransition( transition_on );
		}

		protected override IEnumerator mach_transition_off() {
			yield return base.mach_transition_off();

			DORNEMEXAnimator transition_off = new DORNEMEXAnimator( m_anim, ANIM_TRANSITION_OFF );
			yield return m_anim_system.PlayTransition( transition_off, false );
		}

		private void init_buttons( IncentiveOfferDisplay incentive_offer ) {
			// Cards are added as easy, medium, then hard with positions 0, 1 and 2. The position
			// picks each card's difficulty label, and the first card's id becomes the initial
			// selection.
			List<Elements_IncentiveListDataElement> list_data = new List<Elements_IncentiveListDataElement>();

			int pos = 0;
			list_data.Add( make_incentive_card_data( incentive_offer.easyIncentive, pos++ ) );
			list_data.Add( make_incentive_card_data( incentive_offer.mediumIncentive, pos++ ) );
			list_data.Add( make_incentive_card_data( incentive_offer.hardIncentive, pos++ ) );

			m_list_controller.Initialize( list_data, list_data[0].GetId(), m_anim_system );
		}

		private Elements_IncentiveListDataElement make_incentive_card_data( IncentiveDisplay ind, int pos ) {
			// goals[0] is read unconditionally, so every incentive needs at least one goal; goals
			// after the third are not shown.
			int goal_count = ind.goals.Length;

			string top_title = null;
			// Only positions 0 to 2 get a label; any other position leaves top_title null.
			if( pos == 0 ) {
				top_title = "EASY";
			}
			else if( pos == 1 ) {
				top_title = "NORMAL";
			}
			else if( pos == 2 ) {
				top_title = "CHALLENGING";
			}

			// A missing second or third goal becomes a null description with zero tasks and zero
			// completions. For example, an incentive with two goals gives goal 3 as null text and
			// 0 of 0.
			return  make_incentive_card_data_helper
				(
					 title: ind.numberOfRaces + " Race Incentive Contract",
					 top_title: top_title,
					 payout_text: "Payout " + StringUtil.MakeCashString( ind.payout ),
					 race_text: "Races",
					 goal_1_text: ind.goals[0].goalDescription,
				     goal_2_text: goal_count > 1 ? ind.goals[1].goalDescription : null,
				     goal_3_text: goal_count > 2 ? ind.goals[2].goalDescription : null,
					 race_task: ind.numberOfRaces,
					 race_completed: ind.numberOfRacesCompleted,
				     goal_1_tasks: ind.goals[0].numberOfRaces,
				     goal_1_completed: ind.goals[0].successes,
				     goal_2_tasks: goal_count > 1 ? ind.goals[1].numberOfRaces : 0,
				     goal_2_completed: goal_count > 1 ? ind.goals[1].successes : 0,
				     goal_3_tasks: goal_count > 2 ? ind.goals[2].numberOfRaces : 0,
				     goal_3_completed: goal_count > 2 ? ind.goals[2].successes : 0,
				     payload: ind.id
				 );
		}

		private Elements_IncentiveListDataElement make_incentive_card_data_helper( 
			string title, string top_title,
		    string payout_text,
		    string race_text, string goal_1_text, string goal_2_text, string goal_3_text,
		    int race_task, int race_completed,
		    int goal_1_tasks, int goal_1_completed,
		    int goal_2_tasks, int goal_2_completed,
		    int goal_3_tasks, int goal_3_completed,
			IncentiveId payload
		) {
			Elements_IncentiveListDataElement data = new Elements_IncentiveListDataElement
				( title, top_title, payout_text, race_text,
				goal_1_text, goal_2_text, goal_3_text, 
				race_task, race_completed,
				goal_1_tasks, goal_1_completed,
				goal_2_tasks, goal_2_completed,
				goal_3_tasks, goal_3_completed
				);

			// The IncentiveId is attached as the card's payload, which is what GetSelectedPayload
			// later reads back for the selected card.
			data.SetPayload<IncentiveId>( payload );

			return data;
		}
	}
}
