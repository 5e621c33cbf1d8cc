/*
 * Bundles the logo, rating, payout and car number shown for the chosen team and driver, so they
 * travel as one SetTeamDisplay argument.
 */
using UnityEngine;

namespace DORNEMEX.UI.Screens.Career_ContractSelection {
	public struct TeamDisplayStruct {
		public Sprite team_logo;
		public int team_rating;
		public long team_payout;
		public Sprite car_number;
	
		public TeamDisplayStruct( Sprite logo, int rating, long payout, Sprite car_num ) {
			this.team_logo = logo;
			this.team_rating = rating;
			this.team_payout = payout;
			this.car_number = car_num;
		}
	}
}
