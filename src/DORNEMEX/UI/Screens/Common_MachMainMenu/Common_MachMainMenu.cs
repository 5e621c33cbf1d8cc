/*
 * Builds the main menu from ten entries, one button each, and lets the handler move through them
 * and read the selected entry. Each entry's payload is the name of its ReturnValue as a string, so
 * GetSelectedPayload returns that name rather than the enum, and the handler has to compare or
 * parse it as text. Up and down are actions a caller can wait on, and both transitions belong to
 * the menu controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.MachUI;
using UnityEngine;

namespace DORNEMEX.UI.Screens.Common_MachMainMenu
{
    /// <summary>
    /// The main menu: one entry per MainMenuConstants label, each carrying its ReturnValue name as
    /// its payload. CHALLENGES and NEWS FEED lead to no screen: they show disabled.
    /// </summary>
    public class Common_MachMainMenu : AMachScreen
    {
        [SerializeField] MachBasicVerticalMenuController m_vertical_menu;
        [SerializeField] MachVerticalMenuButtonVisualElement m_button_prefab;
        [SerializeField] Transform m_button_attach_point;

        private IEnumerator select_up()
        {
            yield return m_vertical_menu.SelectUp();
        }

        private IEnumerator select_down()
        {
            yield return m_vertical_menu.SelectDown();
        }

        private string get_selected_payload()
        {
            return m_vertical_menu.GetSelectedPayload<string>();
        }

        private MachBasicMenuDataElement make_data_element(String label, Common_MachMainMenuReturn.ReturnValue payload)
        {
            MachVerticalMenuButtonVisualElement new_button = Instantiate<MachVerticalMenuButtonVisualElement>(m_button_prefab);
            new_button.transform.SetParent(m_button_attach_point);
            // SetParent keeps a button's world placement by default, so its local position and
            // scale are reset to put it at the attach point's origin and size.
            new_button.transform.localPosition = Vector3.zero;
            new_button.transform.localScale = Vector3.one;
            // CHALLENGES and NEWS_FEED_LIVE are the two entries without a screen. has_screen fills
            // both the second and third arguments, so those two entries get false for both.
            bool has_screen = payload != Common_MachMainMenuReturn.ReturnValue.CHALLENGES && payload != Common_MachMainMenuReturn.ReturnValue.NEWS_FEED_LIVE;
            MachBasicMenuDataElement data_elem = new MachBasicMenuDataElement(label, has_screen, has_screen, true);
            // The payload is stored as the enum's name; the request below must read it back as a
            // string.
            data_elem.SetPayload<String>(payload.ToString());
            return data_elem;
        }

        protected override IEnumerator mach_transition_on()
        {
            yield return m_vertical_menu.TransitionOn();
        }

        protected override IEnumerator mach_transition_off()
        {
            yield return m_vertical_menu.TransitionOff();
        }

        protected override void mach_init()
        {
            m_msg_handler_registry.RegisterAction("SelectDown", select_down);
            m_msg_handler_registry.RegisterAction("SelectUp", select_up);
            m_msg_handler_registry.RegisterRequest<String>("GetSelectedPayload", get_selected_payload);

            List<MachBasicMenuDataElement> data_elements = new List<MachBasicMenuDataElement>();
            // The entries are added in the order they appear on the menu.
            data_elements.Add(make_data_element(MainMenuConstants.RACE_LABEL, Common_MachMainMenuReturn.ReturnValue.RACE));
            data_elements.Add(make_data_element(MainMenuConstants.RACE_SPLITSCREEN_LABEL, Common_MachMainMenuReturn.ReturnValue.RACE_SPLITSCREEN));
            data_elements.Add(make_data_element(MainMenuConstants.CHAMPIONSHIP_LABEL, Common_MachMainMenuReturn.ReturnValue.CHAMPIONSHIP));
            data_elements.Add(make_data_element(MainMenuConstants.CHALLENGES_LABEL, Common_MachMainMenuReturn.ReturnValue.CHALLENGES));
            data_elements.Add(make_data_element(MainMenuConstants.CAREER_LABEL, Common_MachMainMenuReturn.ReturnValue.CAREER));
            data_elements.Add(make_data_element(MainMenuConstants.MULTIPLAYER_LABEL, Common_MachMainMenuReturn.ReturnValue.MULTIPLAYER));
            data_elements.Add(make_data_element(MainMenuConstants.NEWS_FEED_LIVE_LABEL, Common_MachMainMenuReturn.ReturnValue.NEWS_FEED_LIVE));
            data_elements.Add(make_data_element(MainMenuConstants.MY_DRIVER_LABEL, Common_MachMainMenuReturn.ReturnValue.MY_DRIVER));
            data_elements.Add(make_data_element(MainMenuConstants.DLC_PACKS_LABEL, Common_MachMainMenuReturn.ReturnValue.DLC_PACKS));
            data_elements.Add(make_data_element(MainMenuConstants.OPTIONS_LABEL, Common_MachMainMenuReturn.ReturnValue.OPTIONS));

            // data_elements[0] is the RACE entry, since it is added first, and its id is the one
            // passed as the starting entry.
            m_vertical_menu.Initialize(data_elements, data_elements[0].GetId(), m_anim_system);
        }
    }
}
