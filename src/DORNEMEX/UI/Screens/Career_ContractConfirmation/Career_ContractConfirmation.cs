/*
 * Fills the contract confirmation view from a TeamDisplay: title and season text from the career
 * season count and the league's full name, team logo, stars, per-race pay, description, and one
 * headshot per roster slot. The handler drives it through the SetDisplay and SetCarNum immediate
 * actions registered in mach_init. The car number sprite arrives separately because the handler
 * resolves it from the driver id.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using DORNEMEX;
using DORNEMEX.UI.Screens.Step5b_CareerTeamSelect;
using DORNEMEX.Types;
using DORNEMEX.GameState;

using UnityEngine.UI;


using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.Utility;
using DORNEMEX.Utility.Coroutines;

namespace DORNEMEX.UI.Screens.Career_ContractConfirmation {
	public class Career_ContractConfirmation : AMachScreen {
		[SerializeField]
		private Text m_title;
		[SerializeField]
		private Text m_body_text;
		[SerializeField]
		private Text m_incentive_text;
		[SerializeField]
		private Text m_season_text;
		[SerializeField]
		private Image m_team_logo;
		[SerializeField]
		private Image m_car_logo;
		[SerializeField]
		private StarDisplay m_stars;
		[SerializeField]
		private Image[] m_roster_headshots;

		protected override void mach_init() {
			m_msg_handler_registry.RegisterImmediateAction<TeamDisplay>( "SetDisplay", set_display );
			m_msg_handler_registry.RegisterImmediateAction<Sprite>( "SetCarNum", set_car_num );
		}

		#region private methods
		private void set_display( TeamDisplay display_params ) {
			ILeagueInfo league_info = LeagueManager.Instance.GetLeagueInfo( display_params.league );
			int season_count = get_career_progress().GetCurrentSeasonCount();

			// For season 3 and a league whose fullName is "Pro Series", this becomes "CONFIRM
			// SEASON 3 PRO SERIES CONTRACT" after ToUpper.
			string title = "CONFIRM SEASON " + season_count + " " + league_info.fullName + " CONTRACT";
			title = title.ToUpper();

			m_title.text = title;
			m_team_logo.sprite = display_params.teamLogo;
			m_season_text.text = "Season " + season_count;

			// The stars compare the team's ranking with the player's rank in that same league.
			m_stars.SetStars( display_params.ranking, get_career_progress().GetCareerPlayerState().GetPlayerRank(display_params.league ) );
			m_incentive_text.text = StringUtil.MakeCashString( display_params.payout ) + " Per Race";
			m_body_text.text = display_params.description;

			List<IPersona> displayed_members = display_params.members;
		    // Slots beyond the member count are hidden; with 4 slots and 3 members, slot 3 is
		    // hidden. Members beyond the slot count are not shown.
		    for (int i = 0; i < this.m_roster_headshots.Length; i++) {
				if ( i < displayed_members.Count ) {
					this.m_roster_headshots[i].gameObject.SetActive( true );
					IPersona persona = displayed_members[i];
					this.m_roster_headshots[i].sprite = PersonaAssetWarehouse.GetHeadshot( persona );
				} else {
					this.m_roster_headshots[i].gameObject.SetActive( false );
				}
			}
		}

		private void set_car_num( Sprite num_logo ) {
			m_car_logo.sprite = num_logo;
		}
		#endregion

		private ICareerProgress get_career_progress() {
			return GSProxy.gameState.GetCareerProgress();
		}
	}
}
