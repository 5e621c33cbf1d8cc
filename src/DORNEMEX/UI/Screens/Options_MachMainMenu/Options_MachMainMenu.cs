/*
 * Builds the options main menu as a vertical list of seven entries, and lets the handler move the
 * selection and read the chosen entry. mach_init registers the SelectUp, SelectDown and
 * GetSelectedPayload messages. It then creates one data element per entry, and each element
 * carries the name of an Options_MachMainMenuReturn.ReturnValue member as its string payload. Two
 * entries depend on the platform: the screen entry is built disabled on PS4, and the age
 * verification entry is built disabled when the platform has its own age gate. Transitions are
 * handed entirely to the vertical menu controller.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.MachUI;
using UnityEngine;

namespace DORNEMEX.UI.Screens.Options_MachMainMenu
{
    public class Options_MachMainMenu : AMachScreen
    {
        [SerializeField] MachBasicVerticalMenuController m_vertical_menu;
        [SerializeField] MachVerticalMenuButtonVisualElement m_button_prefab;
        [SerializeField] Transform m_button_attach_point;

        private const String SETTINGS_LABEL = "GAME SETTINGS";
        private const String CONTROLS_LABEL = "CONTROLS";
        private const String VISUALS_LABEL = "SCREEN";
        private const String SOUND_LABEL = "SOUND";
        private const String AGE_LABEL = "AGE VERIFICATION";
        private const String MUSIC_CREDITS = "MUSIC CREDITS";
        private const String LEGAL = "LEGAL";

        /// <summary>
        /// Only the PS4 platform type turns the screen entry off; every other platform type gets it
        /// enabled.
        /// </summary>
        private bool should_enable_visual_options()
        {
            if (PlatformProxy.platformFeatures.GetPlatformType().platform == PlatformType.Platform.PS4)
            {
                return false;
            }
            return true;
        }

        #region Message handlers
        private IEnumerator select_up()
        {
            yield return m_vertical_menu.SelectUp();
            yield break;
        }

        private IEnumerator select_down()
        {
            yield return m_vertical_menu.SelectDown();
            yield break;
        }

        /// <summary>
        /// Returns the payload string of the highlighted entry. The handler parses it back into a
        /// ReturnValue, so each payload must stay an exact enum member name.
        /// </summary>
        private string get_selected_payload()
        {
            return m_vertical_menu.GetSelectedPayload<string>();
        }
        #endregion

        /// <summary>
        /// Each call adds one prefab instance under the attach point, then resets its local
        /// position to zero and its local scale to one. Both data element builders call this, so
        /// one button is made per menu entry.
        /// </summary>
        private void instantiate_vertical_button()
        {
            MachVerticalMenuButtonVisualElement new_button = Instantiate<MachVerticalMenuButtonVisualElement>(m_button_prefab);
            new_button.transform.SetParent(m_button_attach_point);
            new_button.transform.localPosition = Vector3.zero;
            new_button.transform.localScale = Vector3.one;
        }

        private MachBasicMenuDataElement make_data_element(String label, String payload)
        {
            instantiate_vertical_button();
            MachBasicMenuDataElement data_elem = new MachBasicMenuDataElement(label);
            data_elem.SetPayload<String>(payload);
            return data_elem;
        }

        /// <summary>
        /// Same as make_data_element, except that the constructor gets three false flags. Those
        /// flags are what set apart the entries that mach_init chooses to build this way.
        /// </summary>
        private MachBasicMenuDataElement make_disabled_data_element(String label, String payload)
        {
            instantiate_vertical_button();
            MachBasicMenuDataElement data_elem = new MachBasicMenuDataElement(label, false, false, false);
            data_elem.SetPayload<String>(payload);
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
            // The payload is the enum member's name from ToString. For example,
            // ReturnValue.CONTROLLER gives the string CONTROLLER, which EnumString turns back into
            // the member in the handler.
            data_elements.Add(make_data_element(SETTINGS_LABEL, Options_MachMainMenuReturn.ReturnValue.RACE_SETTINGS.ToString()));
            data_elements.Add(make_data_element(CONTROLS_LABEL, Options_MachMainMenuReturn.ReturnValue.CONTROLLER.ToString()));
            if (should_enable_visual_options())
            {
                data_elements.Add(make_data_element(VISUALS_LABEL, Options_MachMainMenuReturn.ReturnValue.VISUALS.ToString()));
            }
            else
            {
                data_elements.Add(make_disabled_data_element(VISUALS_LABEL, Options_MachMainMenuReturn.ReturnValue.VISUALS.ToString()));
            }
            data_elements.Add(make_data_element(SOUND_LABEL, Options_MachMainMenuReturn.ReturnValue.SOUND.ToString()));

            // The age entry is enabled only when the platform reports no age gate of its own.
            // Otherwise it is still listed but built disabled, so the list has seven entries
            // either way.
            if (!PlatformProxy.platformUserFeatures.GetAgeGate().PlatformHasAgeGate())
            {
                data_elements.Add(make_data_element(AGE_LABEL, Options_MachMainMenuReturn.ReturnValue.BIRTH_DATE.ToString()));
            }
            else
            {
                data_elements.Add(make_disabled_data_element(AGE_LABEL, Options_MachMainMenuReturn.ReturnValue.BIRTH_DATE.ToString()));
            }

            data_elements.Add(make_data_element(MUSIC_CREDITS, Options_MachMainMenuReturn.ReturnValue.MUSIC_CREDITS.ToString()));
            data_elements.Add(make_data_element(LEGAL, Options_MachMainMenuReturn.ReturnValue.LEGAL.ToString()));

            // The first entry, game settings, is the default selection each time the screen
            // initialises.
            String defaultId = data_elements[0].GetId();
            m_vertical_menu.Initialize(data_elements, defaultId, m_anim_system);
        }
    }
}
