/*
 * Runs the incentive selection popup. Before the open animation it reads the current incentive
 * offer from career progress and sends the screen a subtitle listing upcoming tracks, followed by
 * the offer itself. Each frame it then checks input: left and right move the card selection and
 * wait for the move to finish. Accept reads the selected card's IncentiveId from the screen,
 * stores it as the return value and ends the loop.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.GameState;
using DORNEMEX.Utility;
using DORNEMEX.Types;

namespace DORNEMEX.UI.Screens.Popups.Career_IncentiveSelection_Popup {
	public class Career_IncentiveSelection_PopupReturn : HandlerReturn {
		public IncentiveId selectedIncentive;
	}

	public struct IncentiveSelectionDisplayParams {
		public IncentiveDisplay incentiveDisplay;
		public bool wasSuccessful;
		public IncentiveSelectionDisplayParams( IncentiveDisplay incentive_display, bool success ) {
			incentiveDisplay = incentive_display;
			wasSuccessful = success;
		}
	}

	public class Career_IncentiveSelection_PopupHandler : DORNEMEX.UI.MachUI.AMachScreenHandler<Career_IncentiveSelection_PopupReturn> {

		public Career_IncentiveSelection_PopupReturn retval = new Career_IncentiveSelection_PopupReturn();

		public Career_IncentiveSelection_PopupHandler() : base( typeof( Career_IncentiveSelection_Popup ).ToString() ) {
		}

		protected override IEnumerator mach_transition_on() {
			IncentiveOfferDisplay incentive_offer = get_career_progress().GetIncentiveOffer();
			// The track count comes from the easy incentive's numberOfRaces, so the subtitle
			// follows that contract's length whichever card is selected.
			m_screen.DoImmediateAction<string>( "SetSubtitle", create_track_subtitle( incentive_offer.easyIncentive.numberOfRaces ) );
			m_screen.DoImmediateAction<IncentiveOfferDisplay>( "InitializeDisplay", incentive_offer );
			
			yield return base.mach_transition_on();
		}
		
		protected override IEnumerator mach_update() {
			bool exit = false;
			while( !exit ) {
				if( m_input_state.ACCEPT_BTN ) {
					Career_IncentiveSelection_PopupReturn retval = new Career_IncentiveSelection_PopupReturn();
					retval.selectedIncentive = m_screen.GetValue<IncentiveId>( "GetSelectedPayload" );

					SetReturnValue( retval );
					exit = true;
				}
				else if( m_input_state.LEFT ) {
					yield return m_screen.DoAction( "SelectLeft" );
				}
				else if( m_input_state.RIGHT ) {
					yield return m_screen.DoAction( "SelectRight" );
				}
				yield return null;
			}
		}

		protected override IEnumerator mach_transition_off() {
			yield return base.mach_transition_off();
		}

		public override Career_IncentiveSelection_PopupReturn GetExitValue() {
			return new Career_IncentiveSelection_PopupReturn();
		}

		/// <summary>
		/// Lists the track names of the next contract_length events, starting at the current event
		/// and separated by commas. For example, a length of 3 gives "Upcoming Tracks:  A, B, C".
		/// Near the season's end it lists only the events left.
		/// </summary>
		private string create_track_subtitle( int contract_length ) {

			ISeasonProgress selected_league_progress = GSProxy.gameState.GetCareerProgress().GetSeasonProgressByLeague( LeagueManager.Instance.GetCurrentLeagueInfo().leagueType );

			int current_event_index = SeasonProgressUtil.GetValidCurrentEventIndex( selected_league_progress );
			List<SeasonEvent> event_list = selected_league_progress.GetSeasonInfo().seasonEventList;
			// Clamps to the events that remain: with 10 events and a current index of 8, a length
			// of 3 becomes 2. An index at or past the end gives zero or less, and the loop adds no
			// track names.
			contract_length = System.Math.Min( contract_length, event_list.Count - current_event_index );

			string subtitle = "Upcoming Tracks:  ";

			for( int i = 0; i < contract_length; ++i ) {
				subtitle += event_list[ current_event_index + i ].eventInfo.track.trackName;

				// The separator is skipped after the last name, so a length of 1 yields a single
				// track name.
				if( i < contract_length - 1 ) {
					subtitle += ", ";
				}
			}

			return subtitle;
		}

		private ICareerProgress get_career_progress() {
			return GSProxy.gameState.GetCareerProgress();
		}
	}
}
