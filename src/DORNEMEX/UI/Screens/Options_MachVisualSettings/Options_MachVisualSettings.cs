/*
 * Presents the screen options as a vertical list with a single screen adjustment slider, and
 * answers the handler's requests for its value. init_settings_controller converts the stored
 * screenScaleFactor into a slider stop between 0 and 60 and preselects that stop. mach_init
 * registers the movement actions, a GetPayloadById request that takes a row id, and SetDefaults.
 * Transitions are handed to the list controller.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.MachUI;
using DORNEMEX.GameState;
using DORNEMEX.Types;

namespace DORNEMEX.UI.Screens.Options_MachVisualSettings
{
    public class Options_MachVisualSettings : AMachScreen
    {
        [SerializeField] MachBasicVerticalListController m_visual_settings_controller;
        private const String SCREEN_ADJ = "Screen Adjustment";

        #region Message handlers
        private IEnumerator select_up()
        {
            yield return m_visual_settings_controller.SelectUp();
            yield break;
        }

        private IEnumerator select_down()
        {
            yield return m_visual_settings_controller.SelectDown();
            yield break;
        }

        private IEnumerator select_left()
        {
            yield return m_visual_settings_controller.SelectLeft();
            yield break;
        }

        private IEnumerator select_right()
        {
            yield return m_visual_settings_controller.SelectRight();
            yield break;
        }

        /// <summary>
        /// Takes a row id, such as SCREEN_ADJ, and returns the payload of that row's selected node.
        /// </summary>
        private int get_payload_by_id(string id)
        {
            return m_visual_settings_controller.GetPayloadById<int>(id);
        }

        /// <summary>
        /// Selects the stop with id "60", the top of the 0 to 60 slider built in
        /// init_settings_controller.
        /// </summary>
        private IEnumerator restore_default_settings()
        {
            m_visual_settings_controller.SetSubControlSelectedById(SCREEN_ADJ, "60");
            yield break;
        }
        #endregion

        private List<MachVListBasicControlNode> create_control_nodes(string[] labels)
        {
            List<MachVListBasicControlNode> nodes = new List<MachVListBasicControlNode>();
            for (int i = 0; i < labels.Length; ++i)
            {
                nodes.Add(MachDataElementUtil.CreateControlNode<int>(i, labels[i]));
            }
            return nodes;
        }

        /// <summary>
        /// With 0, 60 and 1 this makes 61 nodes, and i counts them. Because this slider starts at 0
        /// with a step of 1, i always equals value, so node i is labelled with its own number.
        /// </summary>
        private List<MachVListBasicControlNode> create_slider_control_nodes(int min_value, int max_value, int step_value)
        {
            List<MachVListBasicControlNode> nodes = new List<MachVListBasicControlNode>();
            int i = 0;
            for (int value = min_value; value <= max_value; value += step_value)
            {
                nodes.Add(MachDataElementUtil.CreateControlNode<Int32>(i, value.ToString()));
                ++i;
            }
            return nodes;
        }

        private MachVListSubDataElement make_data_element<TPayload>(string title, List<MachVListBasicControlNode> values, String selected_id)
        {
            return new MachVListSubDataElement(title, title, values, selected_id);
        }

        private MachVListCategory make_category(String title)
        {
            return new MachVListCategory(title, title);
        }

        /// <summary>
        /// Passes the factor to DORNEMEXMath.Map with 0.85 and 1.0 alongside 0 and 60, the slider's
        /// own range. Mathf.RoundToInt then makes the result a whole stop that can serve as a
        /// selected id.
        /// </summary>
        private int convert_screenScaleFactor_to_slider(float screenScaleFactor)
        {
            return Mathf.RoundToInt(DORNEMEXMath.Map(0.85f, 1.0f, 0, 60, screenScaleFactor));
        }

        private void init_settings_controller()
        {
            List<MachVListSubDataElement> data_elements = new List<MachVListSubDataElement>();
            DORNEMEX.GameState.Settings.Data data = GSProxy.playerState.GetSettingsData();

            // When no settings data exists, the list stays empty, but the controller is still
            // initialised with SCREEN_ADJ as its default id.
            if (data != null)
            {
                // The rounded stop becomes the selected id as text; for example, 60 becomes "60",
                // matching the node ids.
                data_elements.Add(make_data_element<Int32>(SCREEN_ADJ, create_slider_control_nodes(0, 60, 1), convert_screenScaleFactor_to_slider(data.screenScaleFactor).ToString()));
            }
            m_visual_settings_controller.Initialize(data_elements, SCREEN_ADJ, m_anim_system);
        }

        protected override void mach_init()
        {
            init_settings_controller();
            m_msg_handler_registry.RegisterAction("SelectUp", select_up);
            m_msg_handler_registry.RegisterAction("SelectDown", select_down);
            m_msg_handler_registry.RegisterAction("SelectLeft", select_left);
            m_msg_handler_registry.RegisterAction("SelectRight", select_right);
            m_msg_handler_registry.RegisterRequest<String, int>("GetPayloadById", get_payload_by_id);
            m_msg_handler_registry.RegisterAction("SetDefaults", restore_default_settings);
        }

        protected override IEnumerator mach_transition_on()
        {
            yield return m_visual_settings_controller.TransitionOn();
        }

        protected override IEnumerator mach_transition_off()
        {
            yield return m_visual_settings_controller.TransitionOff();
        }
    }
}
