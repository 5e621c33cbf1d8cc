/*
 * Lets the player pick which driver to replace on one of the current league's available teams, or
 * take an open slot with a custom persona. mach_init turns every team member into a button whose
 * TeamJoinParams carries the team's index in m_available_teams, sends the buttons to the screen,
 * then shows the selected one. Each left or right move repeats select, read payload, switch_team.
 * set_driver is the one place that updates the selected team, car appearance, car number and
 * custom-button visibility. The forward result maps the league's local custom appearance to
 * CAREER_ID.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using DORNEMEX.GameState;
using DORNEMEX.UI.MachUI;

using DORNEMEX.Types;

using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.Screens.Popups.MachPopup;

using DORNEMEX.UI.Screens.Step5b_CareerTeamSelect;
using DORNEMEX.Utility.Coroutines;

namespace DORNEMEX.UI.Screens.Career_ContractSelection {
	public class Career_ContractSelectionReturn : HandlerReturn {
		public enum ReturnValue {
			NONE,
			BACK,
			FORWARD
		}

		public ReturnValue selection;
		public TeamDisplay selectedTeam;
		public TeamJoinParams selectedTeamJoinParams;
		public CarAppearanceId selectedCarAppearance;
	}

	public class Career_ContractSelectionHandler : AMachScreenHandler<Career_ContractSelectionReturn> {
		private TeamJoinParams m_selected_team_join_params;
		private TeamDisplay m_selected_team;
		private CarAppearanceId m_selected_appearance;
		private List<CarAppearanceId> m_car_appearances;
		private List<TeamDisplay> m_available_teams;
		private IPersonaList m_persona_list;
		/// <summary>
		/// A team with fewer members than this gets an extra CUSTOM button; a full team enables the
		/// ALT2 custom-car option instead.
		/// </summary>
		private const int MAX_TEAM_MEMBERS = 4;
		#region public methods
		public Career_ContractSelectionHandler( TeamJoinParams preselected_team_join_params  ) : 
		base(typeof( Career_ContractSelection ).ToString()) 
			{
				m_selected_team_join_params = preselected_team_join_params;
			}
		#endregion

		protected override void mach_init() {
			if ( this.m_selected_team_join_params.driver_to_replace != null ) {
				// Sent before CreateButtons so the screen can match this preselection when
				// choosing its starting button.
				m_screen.DoImmediateAction<TeamJoinParams>( "SetPreSelected", m_selected_team_join_params );
			}
			m_available_teams = get_career_progress().GetAvailableTeams(LeagueManager.Instance.GetCurrentLeagueInfo().leagueType);
			
			List<ButtonInfo> buttons = new List<ButtonInfo>();
			List<IPersona> persona_list = new List<IPersona>();

			int teamIdx = 0;
			// teamIdx is each team's position in m_available_teams and is stored in the payload so
			// set_driver can find the team again. A team of 4 members at index 0 yields 4 buttons.
			// A following team of 3 at index 1 yields 3 buttons plus CUSTOM, giving 8 in all.
			foreach ( TeamDisplay teamDisplay in m_available_teams ) {
				int member_count = 0;
				foreach ( IPersona member in teamDisplay.members ) {
					string number_string = "#" + member.carNumberString + " CAR";
					buttons.Add( new ButtonInfo( teamDisplay.teamName.ToUpper(), number_string, new TeamJoinParams( member.id, teamDisplay.id, teamIdx ) ) );
					persona_list.Add( member );
					++member_count;
				}

				if ( member_count < MAX_TEAM_MEMBERS ) {
					// Create Player Custom Persona button
					IPersona customPlayer = new CustomPlayerPersona();
					buttons.Add( new ButtonInfo( teamDisplay.teamName.ToUpper(), "CUSTOM", new TeamJoinParams( customPlayer.id, teamDisplay.id, teamIdx ) ) );
					persona_list.Add( customPlayer );
				}

				++teamIdx;
			}

			// Holds every member and each custom persona created above, so get_persona_by_id can
			// resolve any button's driver_to_replace.
			m_persona_list = new SimplePersonaList( persona_list );
			this.m_screen.DoImmediateAction<List<ButtonInfo>>( "CreateButtons", buttons );
			
			// Vertical Menu Selected Element Not Automatically Updated
			TeamJoinParams cur_elem = this.m_screen.GetValue<TeamJoinParams>( "GetSelectedPayload" );
			// mach_init is not a coroutine, so the first display update runs as a separate
			// coroutine rather than being awaited.
			DORNEMEXCoroutine.StartCoroutine( this.switch_team( cur_elem ) );
		}

		protected override IEnumerator mach_update() {
			bool should_exit = false;
			while (!should_exit) {
				// Inputs are checked in the order accept, cancel, left, right, alt2, and the loop
				// yields one frame after each pass.
				if (m_input_state.ACCEPT_BTN) {
					set_moving_forward_return_value();
					should_exit = true;
				} else if (m_input_state.CANCEL_BTN) {
					SetReturnValue(new Career_ContractSelectionReturn { selection = Career_ContractSelectionReturn.ReturnValue.BACK });
					should_exit = true;
				} else if (m_input_state.LEFT) {
					yield return m_screen.DoAction("SelectLeft");
					TeamJoinParams next_team = this.m_screen.GetValue<TeamJoinParams>( "GetSelectedPayload" );
					yield return switch_team( next_team );
				} else if (m_input_state.RIGHT) {
					yield return m_screen.DoAction("SelectRight");
					TeamJoinParams next_team = this.m_screen.GetValue<TeamJoinParams>( "GetSelectedPayload" );
					yield return switch_team( next_team );
				} else if ( m_input_state.ALT2_BTN ) {
					if ( this.m_selected_team.members.Count == MAX_TEAM_MEMBERS ) {
						string car_num = get_persona_by_id( m_selected_team_join_params.driver_to_replace ).carNumberString;					
						string body_text = "Would you like to replace the #" + car_num + " car with your custom car?";
						var popHandler = new MachPopupHandler( "USE CUSTOM CAR", body_text, "Accept", "Cancel", true );
						yield return MachUIWindowManager.DoScreen( popHandler );
						if ( popHandler.retval.accept ) {
							this.m_selected_appearance = CarAppearanceId.CAREER_ID;
							this.set_moving_forward_return_value();
							should_exit = true;
						}
					}
				}
				yield return null;
			}
		}
	
		public override Career_ContractSelectionReturn GetExitValue() { return new Career_ContractSelectionReturn(); }

		#region private methods
		private IEnumerator set_driver( TeamJoinParams team_join, CarAppearanceId appearance_id ) {
			// m_car_appearances must be loaded before set_car_appearance, which picks from it.
			m_car_appearances = CarAppearanceManager.GetCarAppearancesForPersona( team_join.driver_to_replace );
			yield return set_car_appearance( team_join.driver_to_replace, appearance_id );
			this.m_selected_team_join_params = team_join;
			// available_team_display_idx indexes the list built in mach_init.
			this.m_selected_team = this.m_available_teams[team_join.available_team_display_idx];
			Sprite car_num_sprite = PersonaAssetWarehouse.GetCarNumberImage( get_persona_by_id( m_selected_team_join_params.driver_to_replace ) );

			TeamDisplayStruct team_display = new TeamDisplayStruct(m_selected_team.teamLogo, m_selected_team.ranking, m_selected_team.payout, car_num_sprite);
			m_screen.DoImmediateAction<bool>( "ShowCustomButton", m_selected_team.members.Count == MAX_TEAM_MEMBERS  );
			yield return m_screen.DoAction<TeamDisplayStruct>( "SetTeamDisplay", team_display );
		}

		private IEnumerator switch_team( TeamJoinParams team_join ) {
			yield return set_driver( team_join, CarAppearanceId.INVALID_ID );
		}

		private IEnumerator next_paintjob() {
			// Steps to the next appearance and wraps around: with 3 appearances and the current at
			// index 2, (2 + 1) % 3 = 0. An appearance not in the list gives -1 + 1 = 0, the first
			// entry.
			int index = this.m_car_appearances.FindIndex( x => x == this.m_selected_appearance );
			index += 1;
			index %= m_car_appearances.Count;

			return set_car_appearance( this.m_selected_team_join_params.driver_to_replace, this.m_car_appearances[index] );
		}

		private IEnumerator set_car_appearance( PersonaId persona_id, CarAppearanceId appearance_id ) {
			/*
			 * Instead of passing in asset_id as a parameter to this function, let's use the car appearances stored at
			 * m_car_appearances. This prevents issues where we might have a bad asset_id passed in that doesn't have a corresponding entry
			 * in m_car_appearances.
			 */
			if (this.m_car_appearances.Find(x => x == appearance_id) == null) {
				// The list needs at least one entry here; an empty list makes this index throw.
				appearance_id = m_car_appearances[0];
			}

			this.m_selected_appearance = appearance_id;
			yield return UICar.SetCarAppearance( appearance_id );
		}

		private ICareerProgress get_career_progress() {
			return GSProxy.gameState.GetCareerProgress();
		}

		private void set_moving_forward_return_value() {
			SetReturnValue(get_moving_forward_return_value());
		}

		/// <summary>
		/// Replaces the league's local custom appearance with CAREER_ID; any other appearance is
		/// returned as selected.
		/// </summary>
		private Career_ContractSelectionReturn get_moving_forward_return_value() {
			return new Career_ContractSelectionReturn {
				selection = Career_ContractSelectionReturn.ReturnValue.FORWARD,
				selectedTeam = this.m_selected_team,
				selectedTeamJoinParams = this.m_selected_team_join_params,
				selectedCarAppearance = ( this.m_selected_appearance == CarAppearanceId.GetLocalCustomAppearanceId(this.m_selected_team.league) ? CarAppearanceId.CAREER_ID : this.m_selected_appearance )
			};
		}

		private IPersona get_persona_by_id( PersonaId p_id ) { 
			return this.m_persona_list.GetById(p_id);
		}
		#endregion
	}
}
