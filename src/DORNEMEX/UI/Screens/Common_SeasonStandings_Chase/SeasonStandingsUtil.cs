/*
 * Decides whether the career player takes part in a league: either as a regular member or because
 * it is the player's hot-seat league. A missing career player state counts as not involved.
 */
using UnityEngine;
using System;
using SystemComponent = System.Object;
using UnityEngineComponent = UnityEngine.Object;
using DORNEMEX.GameState;

namespace DORNEMEX.UI.Screens.Common_SeasonStandings_Chase {
	public static class SeasonStandingsUtil {
		public static bool IsPlayerInvolvedInLeague(LeagueType lt) {
			ICareerPlayerState player_state = GSProxy.gameState.GetCareerProgress().GetCareerPlayerState();

			if (player_state == null) {
				return false;
			}

			return player_state.PlayerIsInLeague(lt) ||
				(player_state.PlayerIsInHotSeatLeague() && player_state.GetHotSeatLeague() == lt);
		}
	}
}
