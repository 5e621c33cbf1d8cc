/*
 * Holds one driver button's two text lines and the TeamJoinParams it returns when selected; the
 * car number string becomes driver_slot_label.
 */
using UnityEngine;
using DORNEMEX.UI.Screens.Step5b_CareerTeamSelect;

namespace DORNEMEX.UI.Screens.Career_ContractSelection {
	public struct ButtonInfo {
		public string team_label;
		public string driver_slot_label;
		public TeamJoinParams button_payload;
	
		public ButtonInfo( string team_name, string car_number, TeamJoinParams payload ) {
			this.team_label = team_name;
			this.driver_slot_label = car_number;
			this.button_payload = payload;
		}
	}
}
