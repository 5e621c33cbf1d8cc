/*
 * Plain league picker: one button per LeagueType, labelled with the league's short name. It
 * returns the highlighted league on accept or an empty result on cancel. The start flag goes to
 * the button whose league matches the current one, so the menu opens there. No title is sent from
 * here.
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
    public class Common_MachLeagueSelectionHandler : AMachScreenHandler<Common_MachLeagueSelectionReturn> {
//================================================================================
        public Common_MachLeagueSelectionHandler() : 
            base( typeof(Common_MachLeagueSelection).ToString() ) 
        { }

        protected override void mach_init()
        {
            List<ButtonInfo> list_of_buttons = new List<ButtonInfo>();
            // Runs over every value below LeagueType.MAX, so the button count follows that enum.
            for (int league_idx = 0; league_idx < (int)LeagueType.MAX ; league_idx++)
            {
                ILeagueInfo info = LeagueManager.Instance.GetLeagueInfo((LeagueType)league_idx);
                Sprite logo = info.logo;
                string label = info.shortName;
                // All three leagues are listed and enabled (the fifth argument); the fourth marks
                // the current league's button as the start, so it is the initial selection.
                bool is_enabled = LeagueManager.Instance.CurrentLeagueMatches((LeagueType)league_idx);

                // The local named is_enabled goes into the start slot, and every button is passed
                // true for enabled.
                list_of_buttons.Add(new ButtonInfo(logo, label, convert_league_to_return_value((LeagueType)league_idx), is_enabled, true)); 
            }
            m_screen.DoImmediateAction("SetButtons", list_of_buttons);
        }

        /// <summary>
        /// Each input clears the input state before acting, and idle passes wait one frame.
        /// </summary>
        protected override IEnumerator mach_update() {
            bool should_exit = false;

            while(!should_exit) {
                if(m_input_state.ACCEPT_BTN) {
                    ClearInput();
                    
                    Common_MachLeagueSelectionReturn return_value = new Common_MachLeagueSelectionReturn();
                    // The selection is the payload of the highlighted button.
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
    }
}
