/*
 * Builds the career series list and returns the chosen league. Leagues with available teams come
 * first, in LeagueType order; they are enabled, marked as contract and labelled with their team
 * count. The rest follow, disabled, as "(NOT AVAILABLE)". The first button added carries the start
 * flag. The screen returns the highlighted payload on accept, or an empty result on cancel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DORNEMEX.Types;
using DORNEMEX.UI;
using DORNEMEX.GameState;
using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Common_MachLeagueSelection {
//================================================================================
    public class Career_TeamLeagueSelectionHandler : AMachScreenHandler<Common_MachLeagueSelectionReturn> {
//================================================================================
        public Career_TeamLeagueSelectionHandler() : 
            base( typeof(Common_MachLeagueSelection).ToString() ) 
        { }

        protected override void mach_init()
        {
            List<ButtonInfo> list_of_buttons = new List<ButtonInfo>();
            List<LeagueType> league_without_teams = new List<LeagueType>();

            // The start flag goes only to the first button, and enabled switches off for the
            // second pass.
            bool is_start   = true;
            bool is_enabled = true;

            for (int league_idx = 0; league_idx < (int)LeagueType.MAX ; league_idx++)
            {
                ILeagueInfo info = LeagueManager.Instance.GetLeagueInfo((LeagueType)league_idx);
                Sprite logo = info.logo;
                string label;

                int team_count = get_career_progress().GetAvailableTeams((LeagueType)league_idx).Count;
                if( team_count > 0 ) {
                    // The count is printed as it is; for example, 3 gives "3 TEAMS INTERESTED".
                    label = team_count.ToString() + " TEAMS INTERESTED";
                    list_of_buttons.Add(new ButtonInfo(logo, label, true, convert_league_to_return_value((LeagueType)league_idx), is_start, is_enabled));
                    is_start = false;
                }
                else
                {
                    league_without_teams.Add((LeagueType)league_idx);
                }
            }
            
            // If no league has teams, the first disabled button is still the start.
            is_enabled = false;
            for (int index = 0 ; index < league_without_teams.Count ; ++index)
            {
                ILeagueInfo info = LeagueManager.Instance.GetLeagueInfo(league_without_teams[index]);
                Sprite logo = info.logo;
                string label = "(NOT AVAILABLE)";
                
                list_of_buttons.Add(new ButtonInfo(logo, label, false, convert_league_to_return_value(league_without_teams[index]), is_start, is_enabled));
                is_start = false;
            }
            m_screen.DoImmediateAction("SetButtons", list_of_buttons);
            m_screen.DoImmediateAction("SetTitle",   "SELECT SERIES");
        }

        /// <summary>
        /// Each branch clears input before acting, and idle passes wait one frame.
        /// </summary>
        protected override IEnumerator mach_update() {
            bool should_exit = false;

            while(!should_exit) {
                if(m_input_state.ACCEPT_BTN) {
                    ClearInput();

                    Common_MachLeagueSelectionReturn return_value = new Common_MachLeagueSelectionReturn();
                    // The payload comes from the screen's highlighted button; GetLeague on the
                    // result maps NONE to CUP.
                    return_value.selection = m_screen.GetValue<Common_MachLeagueSelectionReturnValue>("GetSelectedPayload");
                    SetReturnValue(return_value);

                    should_exit = true;
                } else if(m_input_state.CANCEL_BTN) {
                    ClearInput();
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
