/*
 * Builds the career contract list of leagues and returns the chosen one. mach_init orders the
 * buttons in two passes. Leagues where the player has signed or teams are available come first, in
 * LeagueType order; every other league follows as a disabled button. Only the first button added
 * is flagged as start, so the screen opens on it. In the update loop, accepting a league already
 * signed in asks for confirmation, and only a yes ends the screen with that league.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DORNEMEX.Types;
using DORNEMEX.UI;
using DORNEMEX.GameState;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Screens.Popups.MachPopup;

namespace DORNEMEX.UI.Screens.Common_MachLeagueSelection {
//================================================================================
    public class Career_ContractLeagueSelectionHandler : AMachScreenHandler<Common_MachLeagueSelectionReturn> {
//================================================================================
        public Career_ContractLeagueSelectionHandler() : 
            base( typeof(Common_MachLeagueSelection).ToString() ) 
        { }

        protected override void mach_init()
        {
            List<ButtonInfo> list_of_buttons = new List<ButtonInfo>();
            List<LeagueType> league_without_teams = new List<LeagueType>();

            // is_start is cleared after the first button, and is_enabled switches to false before
            // the second pass.
            bool is_start   = true;
            bool is_enabled = true;

            for (int league_idx = 0; league_idx < (int)LeagueType.MAX ; league_idx++)
            {
                ILeagueInfo info = LeagueManager.Instance.GetLeagueInfo((LeagueType)league_idx);
                Sprite logo = info.logo;
                string label;

                int team_count = get_career_progress().GetAvailableTeams((LeagueType)league_idx).Count;
                TeamDisplay joined_team = get_career_progress().GetCareerPlayerState().GetJoinedTeamByLeague((LeagueType)league_idx);
                // A signed team takes priority over the team count, so a league with both shows
                // the team name.
                if (joined_team != null) {
                    label = "SIGNED WITH " + joined_team.teamName;
                    list_of_buttons.Add(new ButtonInfo(logo, label, true, convert_league_to_return_value((LeagueType)league_idx), is_start, is_enabled));
                    is_start = false;
                } else if( team_count > 0 ) {
                    // The singular form is used only for exactly one: 1 gives "1 TEAM AVAILABLE"
                    // and 3 gives "3 TEAMS AVAILABLE".
                    label = team_count.ToString() + (team_count == 1 ? " TEAM AVAILABLE" : " TEAMS AVAILABLE");
                    list_of_buttons.Add(new ButtonInfo(logo, label, true, convert_league_to_return_value((LeagueType)league_idx), is_start, is_enabled));
                    is_start = false;
                }
                else
                {
                    league_without_teams.Add((LeagueType)league_idx);
                }
            }
            
            // Leagues without teams come after all others, disabled and not marked as contract. If
            // no league has teams, the first of these still gets the start flag.
            is_enabled = false;
            for (int index = 0 ; index < league_without_teams.Count ; ++index)
            {
                ILeagueInfo info = LeagueManager.Instance.GetLeagueInfo(league_without_teams[index]);
                Sprite logo = info.logo;
                string label = "(NO CONTRACTS AVAILABLE)";
                
                list_of_buttons.Add(new ButtonInfo(logo, label, false, convert_league_to_return_value(league_without_teams[index]), is_start, is_enabled));
                is_start = false;
            }

            m_screen.DoImmediateAction("SetButtons", list_of_buttons);
            m_screen.DoImmediateAction("SetTitle",   "AVAILABLE CONTRACTS");
        }

        /// <summary>
        /// One input is handled per pass; with nothing pressed, the loop waits a frame.
        /// </summary>
        protected override IEnumerator mach_update() {
            bool should_exit = false;

            while(!should_exit) {
                if(m_input_state.ACCEPT_BTN) {
                    // Input is cleared before any popup so the same accept press is not read
                    // again.
                    ClearInput();
                    bool continue_to_contracts = true;
                    Common_MachLeagueSelectionReturn return_value = new Common_MachLeagueSelectionReturn();
                    
                    return_value.selection = m_screen.GetValue<Common_MachLeagueSelectionReturnValue>("GetSelectedPayload");

                    // The payload maps back to a league through GetLeague, which turns NONE into
                    // CUP.
                    TeamDisplay joined_team = get_career_progress().GetCareerPlayerState().GetJoinedTeamByLeague(return_value.GetLeague());
                    if (joined_team != null) {
                        MachPopupHandler sign_again_popup = new MachPopupHandler("SIGN DIFFERENT CONTRACT", "Are you sure you want to sign with a different team?", "View Contracts", "Cancel", true);
                        yield return MachUIWindowManager.DoScreen(sign_again_popup);
                        // Choosing Cancel in the popup leaves should_exit false, so the loop keeps
                        // running on this screen.
                        continue_to_contracts = sign_again_popup.GetReturnValue().accept;
                    }


                    if (continue_to_contracts) {
                        SetReturnValue(return_value);
                        should_exit = true;
                    }
                } else if(m_input_state.CANCEL_BTN) {
                    // Cancel returns with the selection left at its default.
                    SetReturnValue(new Common_MachLeagueSelectionReturn());
                    should_exit = true;
                } else if(m_input_state.UP) {
                    ClearInput();
                    yield return m_screen.DoAction("SelectUp");
                } else if(m_input_state.DOWN) {
                    ClearInput();
                    yield return m_screen.DoAction("SelectDown");
                } else {
                    yield return null;
                }
            }
            yield break;
        }

        public override Common_MachLeagueSelectionReturn GetExitValue() {
            return new Common_MachLeagueSelectionReturn();
        }

        /// <summary>
        /// Maps the three known leagues; any other value gives NONE.
        /// </summary>
        private Common_MachLeagueSelectionReturnValue convert_league_to_return_value(LeagueType type) {
            switch(type) {
            case LeagueType.CUP:    return Common_MachLeagueSelectionReturnValue.CUP;
            case LeagueType.XFINITY: return Common_MachLeagueSelectionReturnValue.XFINITY;
            case LeagueType.TRUCK:   return Common_MachLeagueSelectionReturnValue.TRUCK;
            default: break;
            }
            return Common_MachLeagueSelectionReturnValue.NONE;
        }

        private ICareerProgress get_career_progress() {
            return GSProxy.gameState.GetCareerProgress();
        }
    }
}
