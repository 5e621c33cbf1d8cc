/*
 * Carries one league button's logo, label, payload and flags from a selection handler to the
 * screen's SetButtons action, which turns each into a menu element. There, is_enabled also sets
 * whether the element can be selected.
 */
using UnityEngine;

namespace DORNEMEX.UI.Screens.Common_MachLeagueSelection {
//================================================================================
    public struct ButtonInfo {
//================================================================================
        public Sprite                           logo;
        public string                           label;
        public Common_MachLeagueSelectionReturnValue payload;
        public bool                             is_start;
        public bool                             is_enabled;
        public bool                             is_contract;

        /// <summary>
        /// Short form, with is_contract set to false.
        /// </summary>
        public ButtonInfo(Sprite _logo, string _label, Common_MachLeagueSelectionReturnValue _payload, bool starter, bool enabled)
        {
            logo = _logo;
            label = _label;
            payload = _payload;
            is_start = starter;
            is_enabled = enabled;
            is_contract = false;
        }

        /// <summary>
        /// Here is_contract comes before the payload; the career handlers pass true for leagues
        /// that have teams.
        /// </summary>
        public ButtonInfo(Sprite _logo, string _label, bool _is_contract, Common_MachLeagueSelectionReturnValue _payload, bool starter, bool enabled) {
            logo        = _logo;
            label       = _label;
            payload     = _payload;
            is_start    = starter;
            is_enabled  = enabled;
            is_contract = _is_contract;
        }
    }
}
