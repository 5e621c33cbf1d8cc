/*
 * Screen side of league selection: a vertical menu and a title, driven by string-named messages
 * from the handlers. mach_init registers each message with its method, so the names the handlers
 * send ("SelectUp", "SelectDown", "GetSelectedPayload", "SetTitle", "SetButtons") must match these
 * registrations. SetButtons builds one data element per ButtonInfo and initializes the menu with
 * them and a starting id. Transitions and up/down moves are passed on to the menu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DORNEMEX.UI;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.ElementControllers.MachElementControllers;

namespace DORNEMEX.UI.Screens.Common_MachLeagueSelection {
//================================================================================
    public class Common_MachLeagueSelection : AMachScreen {
//================================================================================
        [SerializeField]
        MachLeagueVerticalMenuController m_main_menu;

        [SerializeField]
        Text m_title;

        public Common_MachLeagueSelection() { }

        private IEnumerator select_up() {
            yield return m_main_menu.SelectUp();
        }

        private IEnumerator select_down() {
            yield return m_main_menu.SelectDown();
        }

        private Common_MachLeagueSelectionReturnValue get_selected_payload() {
            return m_main_menu.GetSelectedPayload<Common_MachLeagueSelectionReturnValue>();
        }

        /// <summary>
        /// Short form, with enabled, selectable and visible all set to true.
        /// </summary>
        private MachLeagueDataElement make_data_element(string label, Sprite logo, bool contract, Common_MachLeagueSelectionReturnValue payload) {
            return make_data_element(label, logo, contract, payload, true, true, true); 
        }

        /// <summary>
        /// The payload is attached after construction, so the menu can hand it back through
        /// GetSelectedPayload.
        /// </summary>
        private MachLeagueDataElement make_data_element(string label, Sprite logo, bool is_contract, Common_MachLeagueSelectionReturnValue payload, bool is_enabled, bool is_selectable, bool is_visible) {
            MachLeagueDataElement elem = new MachLeagueDataElement(label, logo, is_contract, is_enabled, is_selectable, is_visible);
            elem.SetPayload(payload);
            return elem;
        }

        protected override IEnumerator mach_transition_on() {
            yield return m_main_menu.TransitionOn();
        }


        protected override IEnumerator mach_transition_off() {
            yield return m_main_menu.TransitionOff();
        }

        protected override void mach_init() {
            m_msg_handler_registry.RegisterAction("SelectDown", select_down);
            m_msg_handler_registry.RegisterAction("SelectUp", select_up);

            m_msg_handler_registry.RegisterRequest<Common_MachLeagueSelectionReturnValue>("GetSelectedPayload", get_selected_payload);

            m_msg_handler_registry.RegisterImmediateAction<string>("SetTitle", set_title);
            m_msg_handler_registry.RegisterImmediateAction<List<ButtonInfo>>("SetButtons", create_buttons);
        }

        private void set_title(string label) {
            m_title.text = label;
        }

        /// <summary>
        /// is_enabled feeds both the enabled and selectable arguments, so a disabled button is also
        /// marked not selectable; every element is visible.
        /// </summary>
        private void create_buttons(List<ButtonInfo> list_of_buttons) {
            List<MachLeagueDataElement> league_elements = new List<MachLeagueDataElement>();

            string starting_id = null;
            for (int button_idx = 0; button_idx < list_of_buttons.Count ; button_idx++) {
                league_elements.Add(make_data_element(list_of_buttons[button_idx].label, list_of_buttons[button_idx].logo, list_of_buttons[button_idx].is_contract, list_of_buttons[button_idx].payload, 
                                                      list_of_buttons[button_idx].is_enabled, list_of_buttons[button_idx].is_enabled, true));
                if( list_of_buttons[button_idx].is_start ) {
                    // Both lists grow together, so button_idx indexes the element that was just
                    // built. If several buttons are flagged as start, the last one wins.
                    starting_id = league_elements[button_idx].GetId();
                }
            }

            // With no start flag, the first element is used, so the list must hold at least one
            // button.
            if( starting_id == null ) {
                starting_id = league_elements[0].GetId();
            }
            // The screen's animation system is passed along to the menu together with the elements
            // and starting id.
            m_main_menu.Initialize(league_elements, starting_id, m_anim_system);
        }
    }
}
