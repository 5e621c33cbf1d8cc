/*
 * Presents the sound options as a vertical list with music, effects and spotter rows, and answers
 * the handler's requests for the selected values. init_settings_controller reads the stored
 * settings and the spotter list, builds one row per setting with its current choice preselected,
 * and starts the controller on the music row. mach_init then registers the movement actions, the
 * three value requests and SetDefaults. The handler applies and saves values; this screen only
 * holds the selection.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.GameState;
using DORNEMEX.Utility.MemCard;

namespace DORNEMEX.UI.Screens.Options_MachSoundSettings
{
    public class Options_MachSoundSettings : AMachScreen
    {
        [SerializeField] MachBasicVerticalListController m_sound_settings_controller;
        private const String MUSIC_ID = "Music";
        private const String EFFECTS_ID = "Effects";
        private const String SPOTTER_ID = "Spotter";
        /// <summary>
        /// Step passed to create_slider_control_nodes for both the music and effects rows.
        /// </summary>
        private int COUNT_BY_TENS = 10;

        #region Message handlers
        private IEnumerator select_up()
        {
            yield return m_sound_settings_controller.SelectUp();
            yield break;
        }

        private IEnumerator select_down()
        {
            yield return m_sound_settings_controller.SelectDown();
            yield break;
        }

        /// <summary>
        /// Left and right change the value of the highlighted row. After each change the handler
        /// reads the values back and applies them.
        /// </summary>
        private IEnumerator select_left()
        {
            yield return m_sound_settings_controller.SelectLeft();
            yield break;
        }

        private IEnumerator select_right()
        {
            yield return m_sound_settings_controller.SelectRight();
            yield break;
        }

        /// <summary>
        /// Returns the payload of the music row's selected node, which is its step and not its
        /// label: the stop labelled 70 returns 7.
        /// </summary>
        private Int32 get_music_volume()
        {
           return m_sound_settings_controller.GetPayloadById<Int32>(MUSIC_ID);
        }

        private Int32 get_effects_volume()
        {
            return m_sound_settings_controller.GetPayloadById<Int32>(EFFECTS_ID);
        }

        /// <summary>
        /// Returns the ISpotterInfo stored as the selected spotter node's payload, so the handler
        /// gets the object itself rather than only its name.
        /// </summary>
        private ISpotterInfo get_spotter()
        {
            return m_sound_settings_controller.GetPayloadById<ISpotterInfo>(SPOTTER_ID);
        }

        private IEnumerator restore_default_settings()
        {
            // Defaults depend on the experience value in the stored settings. Only music and
            // effects are reset; the spotter row keeps its selection.
            DORNEMEX.GameState.Settings.Data defaults = DORNEMEX.GameState.Settings.Defaults.MakeDefaults(GSProxy.playerState.GetSettingsData().experience);
            // Selection is by node id, the step as text, so the defaults must be steps from 0 to
            // 10 to match a stop.
            m_sound_settings_controller.SetSubControlSelectedById(MUSIC_ID, defaults.musicVolume.ToString());
            m_sound_settings_controller.SetSubControlSelectedById(EFFECTS_ID, defaults.sfxVolume.ToString());
            yield break;
        }
        #endregion

        

        private List<MachVListBasicControlNode> create_control_nodes(ISpotterInfo[] spotter_infos)
        {
            List<MachVListBasicControlNode> nodes = new List<MachVListBasicControlNode>();
            for (int i = 0; i < spotter_infos.Length; ++i)
            {
                // Each spotter's name is both the node id and the label, and the ISpotterInfo
                // itself is the payload. The current spotter is therefore preselected by name.
                nodes.Add(new MachVListBasicControlNode(spotter_infos[i].spotterName, spotter_infos[i].spotterName, spotter_infos[i]));
            }
            return nodes;
        }

        private List<MachVListBasicControlNode> create_slider_control_nodes(int min_value, int max_value, int step_value)
        {
            List<MachVListBasicControlNode> nodes = new List<MachVListBasicControlNode>();
            int i = 0;
            // Ids and payloads are the steps (the mixer's 0 to 10), labels the values; for example
            // 0,100,10 gives ids "0","1",…,"10" labelled "0","10",…,"100". Values
            // that do not land on max are skipped, and a step of zero or less would never end the
            // loop.
            for (int value = min_value; value <= max_value; value += step_value)
            {
                nodes.Add(MachDataElementUtil.CreateControlNode<int>(i, value.ToString()));
                ++i;
            }
            return nodes;
        }

        /// <summary>
        /// The title doubles as the row id, so MUSIC_ID, EFFECTS_ID and SPOTTER_ID are the ids that
        /// GetPayloadById and SetSubControlSelectedById look up.
        /// </summary>
        private MachVListSubDataElement make_data_element(String title, List<MachVListBasicControlNode> values, String selected_id)
        {
            return new MachVListSubDataElement(title, title, values, selected_id);
        }

        private MachVListCategory make_category(String title)
        {
            return new MachVListCategory(title, title);
        }

        private void init_settings_controller()
        {
            DORNEMEX.GameState.Settings.Data settings_data = GSProxy.playerState.GetSettingsData();
            List<MachVListSubDataElement> data_elements = new List<MachVListSubDataElement>();
            
            // The stored volume picks the preselected node by id: a stored 7 becomes "7" and
            // selects the stop labelled 70.
            data_elements.Add(make_data_element(MUSIC_ID, create_slider_control_nodes(0, 100, COUNT_BY_TENS), settings_data.musicVolume.ToString()));
            data_elements.Add(make_data_element(EFFECTS_ID, create_slider_control_nodes(0, 100, COUNT_BY_TENS), settings_data.sfxVolume.ToString()));
            // The current spotter's name is the selected id, which matches the ids made in
            // create_control_nodes.
            data_elements.Add(make_data_element(SPOTTER_ID, create_control_nodes(SpotterManager.GetAllSpotters()), SpotterManager.GetCurrentSpotter().spotterName));
            m_sound_settings_controller.Initialize(data_elements, MUSIC_ID, m_anim_system);
        }

        /// <summary>
        /// The controller is initialised before the messages are registered. The names registered
        /// here are the strings the handler passes to DoAction and GetValue.
        /// </summary>
        protected override void mach_init()
        {
            init_settings_controller();
            m_msg_handler_registry.RegisterAction("SelectUp", select_up);
            m_msg_handler_registry.RegisterAction("SelectDown", select_down);
            m_msg_handler_registry.RegisterAction("SelectLeft", select_left);
            m_msg_handler_registry.RegisterAction("SelectRight", select_right);
            m_msg_handler_registry.RegisterRequest<Int32>("GetMusicVolume", get_music_volume);
            m_msg_handler_registry.RegisterRequest<Int32>("GetEffectsVolume", get_effects_volume);
            m_msg_handler_registry.RegisterRequest<ISpotterInfo>("GetSpotter", get_spotter);
            m_msg_handler_registry.RegisterAction("SetDefaults", restore_default_settings);
        }

        protected override IEnumerator mach_transition_on()
        {
            yield return m_sound_settings_controller.TransitionOn();
        }

        protected override IEnumerator mach_transition_off()
        {
            yield return m_sound_settings_controller.TransitionOff();
        }
    }
}
