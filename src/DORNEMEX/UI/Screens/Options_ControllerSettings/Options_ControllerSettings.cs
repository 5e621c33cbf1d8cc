/*
 * Runs the controller settings screen: a vertical list of vibration toggles and steering, brake
 * and throttle sensitivity steppers, plus a test mode that shows live analog input on three
 * sliders. The screen does not read buttons itself; mach_init registers named actions and
 * requests, and a handler drives it through those names. The list is filled from the player's
 * settings data when the screen initialises. After each left or right change, a master Vibration
 * row and its two child rows are kept consistent, using the cached m_last_vibration_setting to
 * spot when the master value has flipped.
 */
using System.Collections;

using DORNEMEX.GameState;
using DORNEMEX.GameState.Settings;
using DORNEMEX.Input;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Screens.Popups.MachPopup;
using DORNEMEX.Utility.Coroutines;
using DORNEMEX.Utility.MemCard;

using UnityEngine;

namespace DORNEMEX.UI.Screens.Options_ControllerSettings
{
    public class Options_ControllerSettings : AMachScreen
    {
        /// <summary>
        /// List that owns every settings row; each row is looked up by one of the ID constants
        /// below, both to read its payload and to set its value, enabled state or selectability.
        /// </summary>
        [SerializeField] private MachBasicVerticalListController m_controller_settings_controller;
        [SerializeField] private MUI_Slider m_brake_slider;
        [SerializeField] private MUI_Slider m_throttle_slider;
        [SerializeField] private MUI_Slider m_steering_slider;

        /// <summary>
        /// Prompt, prompt group and highlight that enter_testing_state and exit_testing_state
        /// switch between config mode and test mode.
        /// </summary>
        [SerializeField] private MUI_ButtonPrompt m_test_prompt;
        [SerializeField] private GameObject m_prompt_controller;
        [SerializeField] private GameObject m_test_highlight;

        [SerializeField] private GameObject ps4Controller;
        [SerializeField] private GameObject xboxController;
        
        /// <summary>
        /// These IDs are the keys for every list lookup. The leading spaces in the two child IDs
        /// are part of the key, so lookups must use these constants exactly.
        /// </summary>
        private const string ALL_VIBRATION_ID = "Vibration";
        private const string RUMBLE_ID = "     Physics Effects";
        private const string DRAFT_ID = "     Draft Effects";
        private const string STEERING_SENSITIVITY_ID = "Steering Sensitivity";
        private const string BRAKE_SENSITIVITY_ID = "Brake Sensitivity";
        private const string THROTTLE_SENSITIVITY_ID = "Throttle Sensitivity";

        /// <summary>
        /// Set only by the testing actions; Update reads it every frame to choose between live
        /// input and zero.
        /// </summary>
        private bool m_testing_controls_enabled = false;
        /// <summary>
        /// Master vibration value as of the last sync. select_left and select_right compare it with
        /// the list's current payload to tell when the master row has changed.
        /// </summary>
        private bool m_last_vibration_setting = false;

        [SerializeField] private Animator m_anim;

        private const string ANIM_TRANSITION_ON = "TransitionOn";
        private const string ANIM_TRANSITION_OFF = "TransitionOff";

        /// <summary>
        /// While testing, copies player 0's brake, throttle and steering analog values onto the
        /// sliders every frame. Otherwise it holds all three sliders at zero, so they do not show
        /// stale values after test mode ends.
        /// </summary>
        private void Update()
        {
            if (m_testing_controls_enabled)
            {
                IPlayerControls player_controls = InputSys.Global().GetPlayerControls(0);
                IGameControllerState controller_state = player_controls.GetGameControllerState();

                m_brake_slider.selectedAmt = controller_state.GetAnalog(GameAnalogControlType.BRAKE);
                m_throttle_slider.selectedAmt = controller_state.GetAnalog(GameAnalogControlType.THROTTLE);
                m_steering_slider.selectedAmt = controller_state.GetAnalog(GameAnalogControlType.STEER);
            }
            else
            {
                m_brake_slider.selectedAmt = 0;
                m_throttle_slider.selectedAmt = 0;
                m_steering_slider.selectedAmt = 0;
            }
        }
        
        /// <summary>
        /// Selects the up element in the list.
        /// </summary>
        /// <returns>The up.</returns>
        private IEnumerator select_up()
        {
            yield return m_controller_settings_controller.SelectUp();
            yield break;
        }

        /// <summary>
        /// Selects the down element in the list.
        /// </summary>
        /// <returns>The down.</returns>
        private IEnumerator select_down()
        {
            yield return m_controller_settings_controller.SelectDown();
            yield break;
        }
        
        /// <summary>
        /// Updates the list control left.
        /// </summary>
        /// <returns>The coroutine to finish adjusting the menu.</returns>
        private IEnumerator select_left()
        {
            // Left and right share this order: first change the selected row, then let the master
            // react to its children, then let the children react to a master that has changed.
            yield return m_controller_settings_controller.SelectLeft();
            // Example: master on, Physics on, Draft off, and the user turns Physics off. Both
            // children are now off, so this sets the master to False. get_all_vibration then
            // differs from the cached true, the cache becomes false, and the children are
            // disabled.
            adjust_vibration_parent();
            if (m_last_vibration_setting != get_all_vibration())
            {
                m_last_vibration_setting = get_all_vibration();
                yield return adjust_vibration_children(m_last_vibration_setting);
            }
            yield break;
        }

        /// <summary>
        /// Updates the list control right.
        /// </summary>
        /// <returns>The coroutine to finish adjusting the menu.</returns>
        private IEnumerator select_right()
        {
            yield return m_controller_settings_controller.SelectRight();
            adjust_vibration_parent();
            if (m_last_vibration_setting != get_all_vibration())
            {
                m_last_vibration_setting = get_all_vibration();
                yield return adjust_vibration_children(m_last_vibration_setting);
            }
            yield break;
        }

        /// <summary>
        /// Gets an int payload via ID.
        /// </summary>
        /// <returns>The payload by identifier.</returns>
        /// <param name="id">Identifier.</param>
        private int get_payload_by_id(string id)
        {
            // Exposed as the "GetPayloadById" request, with the payload read as an int.
            return m_controller_settings_controller.GetPayloadById<int>(id);
        }

        /// <summary>
        /// Initializes the settings controller.
        /// </summary>
        private void init_settings_controller()
        {
            string[] off_on_array = { "Off", "On" };
            Data settings_data = GSProxy.playerState.GetSettingsData();
            var nodes = new System.Collections.Generic.List<global::DORNEMEX.UI.Elements.MachElements.MachVListSubDataElement>();
            // The master starts on if either child is nonzero. For example, rumble 0 and draft 1
            // gives true; it starts off only when both are 0.
            m_last_vibration_setting = (settings_data.rumbleEnabled == 0 && settings_data.draftRumbleEnabled == 0) ? false : true;
            // Bool rows are selected by bool.ToString(), so the selected value is "True" or
            // "False". The other methods here use the same strings.
            nodes.Add(MachDataElementUtil.MakeVListSubDataElement(ALL_VIBRATION_ID, MachDataElementUtil.CreateBoolControlNodes(off_on_array, false), m_last_vibration_setting.ToString()));
            nodes.Add(MachDataElementUtil.MakeVListSubDataElement(RUMBLE_ID, MachDataElementUtil.CreateBoolControlNodes(off_on_array, false), MachDataElementUtil.GetBoolFromInt(settings_data.rumbleEnabled).ToString()));
            nodes.Add(MachDataElementUtil.MakeVListSubDataElement(DRAFT_ID, MachDataElementUtil.CreateBoolControlNodes(off_on_array, false), MachDataElementUtil.GetBoolFromInt(settings_data.draftRumbleEnabled).ToString()));
            // Sensitivity rows step from 0 to 1 in 0.1 increments, and the saved float is selected
            // as a one-decimal string. For example, 0.7 becomes "0.7".
            nodes.Add(MachDataElementUtil.MakeVListSubDataElement(STEERING_SENSITIVITY_ID, MachDataElementUtil.CreateControlNodes(0, 1, 0.1f), settings_data.steeringSensitivity.ToString("N1")));
            nodes.Add(MachDataElementUtil.MakeVListSubDataElement(BRAKE_SENSITIVITY_ID, MachDataElementUtil.CreateControlNodes(0, 1, 0.1f), settings_data.brakeSensitivity.ToString("N1")));
            nodes.Add(MachDataElementUtil.MakeVListSubDataElement(THROTTLE_SENSITIVITY_ID, MachDataElementUtil.CreateControlNodes(0, 1, 0.1f), settings_data.throttleSensitivity.ToString("N1")));
            // The first row added, Vibration, becomes the initial selection.
            IMachMenuButtonDisplayable first_element = nodes[0];
            string first_selectable_id = first_element.GetId();
            m_controller_settings_controller.Initialize(nodes, first_selectable_id, m_anim_system);

            // When the master starts off, the children are forced off and made unselectable. This
            // runs as a coroutine because init_settings_controller is not one.
            if (!m_last_vibration_setting)
            {
                DORNEMEXCoroutine.StartCoroutine(adjust_vibration_children(m_last_vibration_setting));
            }
        }

        /// <summary>
        /// Creates default settings and sets them in place of the current ones.
        /// </summary>
        /// <returns>The coroutine to finish adjusting the menu.</returns>
        private IEnumerator restore_default_settings()
        {
            // Defaults are built from the current settings' experience value. Only the controller
            // rows are changed, and only in the list; nothing is written back to the settings data
            // here.
            global::DORNEMEX.GameState.Settings.Data def_settings = global::DORNEMEX.GameState.Settings.Defaults.MakeDefaults(GSProxy.playerState.GetSettingsData().experience);
            // The master is always set on here. Together with the cache set to true,
            // adjust_vibration_children then enables both children and sets them to True, whatever
            // the defaults had selected for them.
            m_controller_settings_controller.SetSubControlSelectedById(ALL_VIBRATION_ID, "True");
            m_controller_settings_controller.SetSubControlSelectedById(RUMBLE_ID, MachDataElementUtil.GetBoolFromInt(def_settings.rumbleEnabled).ToString());
            m_controller_settings_controller.SetSubControlSelectedById(DRAFT_ID, MachDataElementUtil.GetBoolFromInt(def_settings.draftRumbleEnabled).ToString());
            m_controller_settings_controller.SetSubControlSelectedById(STEERING_SENSITIVITY_ID, def_settings.steeringSensitivity.ToString("N1"));
            m_controller_settings_controller.SetSubControlSelectedById(BRAKE_SENSITIVITY_ID, def_settings.brakeSensitivity.ToString("N1"));
            m_controller_settings_controller.SetSubControlSelectedById(THROTTLE_SENSITIVITY_ID, def_settings.throttleSensitivity.ToString("N1"));
            m_last_vibration_setting = true;

            yield return adjust_vibration_children(m_last_vibration_setting);
        }

        /// <summary>
        /// Adjusts the All Vibration control to align with its children.
        /// </summary>
        private void adjust_vibration_parent()
        {
            // This only turns the master off, never on. It fires when the master was on and both
            // children now read false. Turning a child back on does not re-enable the master.
            if (m_last_vibration_setting == true && get_rumble_vibration() == false && get_draft_vibration() == false)
            {
                string off = "False";
                m_controller_settings_controller.SetSubControlSelectedById(ALL_VIBRATION_ID, off);
            }
        }

        /// <summary>
        /// Adjusts the Vibration children controls.
        /// </summary>
        /// <returns>The coroutine to finish adjusting the menu.</returns>
        private IEnumerator adjust_vibration_children(bool last_vibration_enabled)
        {
            string rumble_off = "False";
            string draft_off = "False";
            string rumble_on = "True";
            string draft_on = "True";

            // When disabling, the children are set to False and the selection moves to the master
            // row before both rows become unselectable. That way the cursor is not left on a child
            // row, which happens when turning off the last child triggered this call.
            if (last_vibration_enabled == false)
            {
                m_controller_settings_controller.SetSubControlSelectedById(RUMBLE_ID, rumble_off);
                m_controller_settings_controller.SetSubControlSelectedById(DRAFT_ID, draft_off);
                yield return m_controller_settings_controller.SetSelectedById(ALL_VIBRATION_ID);
            }
            
            bool rumble_and_draft_enabled = last_vibration_enabled;
            // Both children share one enabled and selectable state, which follows the master.
            m_controller_settings_controller.SetIsEnabledById(RUMBLE_ID, rumble_and_draft_enabled);
            m_controller_settings_controller.SetIsSelectableById(RUMBLE_ID, rumble_and_draft_enabled);
            m_controller_settings_controller.SetIsEnabledById(DRAFT_ID, rumble_and_draft_enabled);
            m_controller_settings_controller.SetIsSelectableById(DRAFT_ID, rumble_and_draft_enabled);
            // Re-enabling the master turns both children on, not back to whatever they held
            // before.
            if (last_vibration_enabled == true)
            {
                m_controller_settings_controller.SetSubControlSelectedById(RUMBLE_ID, rumble_on);
                m_controller_settings_controller.SetSubControlSelectedById(DRAFT_ID, draft_on);
            }
            yield break;
        }

        /// <summary>
        /// Enter the testing state.
        /// </summary>
        private IEnumerator enter_testing_state()
        {
            // The handler's TESTING mode calls this. Disabling the list keeps the settings rows
            // from reacting while the sliders show live input.
            m_testing_controls_enabled = true;
            m_test_prompt.buttonPromptButton = CONTROLLER_BUTTONS.CANCEL;
            m_test_prompt.UpdateData();
            m_test_prompt.SetButtonPromptText("Back");
            m_prompt_controller.SetActive(false);
            m_test_highlight.SetActive(true);
            // exit_testing_state undoes each of these steps in reverse, restoring the ALT1 "Test
            // Sensitivity" prompt.
            m_controller_settings_controller.SetEnabled(false);

            yield break;
        }

        /// <summary>
        /// Exit the testing state.
        /// </summary>
        private IEnumerator exit_testing_state()
        {
            m_testing_controls_enabled = false;
            m_test_prompt.buttonPromptButton = CONTROLLER_BUTTONS.ALT1;
            m_test_prompt.UpdateData();
            m_test_prompt.SetButtonPromptText("Test Sensitivity");
            m_prompt_controller.SetActive(true);
            m_test_highlight.SetActive(false);
            m_controller_settings_controller.SetEnabled(true);
            yield break;
        }

        /// <summary>
        /// Gets the current All setting.
        /// </summary>
        /// <returns>The all setting.</returns>
        private bool get_all_vibration()
        {
            return m_controller_settings_controller.GetPayloadById<bool>(ALL_VIBRATION_ID);
        }

        /// <summary>
        /// Gets the current Physics Effects setting.
        /// </summary>
        /// <returns>The Physics Effects setting.</returns>
        private bool get_rumble_vibration()
        {
            return m_controller_settings_controller.GetPayloadById<bool>(RUMBLE_ID);
        }

        /// <summary>
        /// Gets the current Draft Effects setting.
        /// </summary>
        /// <returns>The Draft Effects setting.</returns>
        private bool get_draft_vibration()
        {
            return m_controller_settings_controller.GetPayloadById<bool>(DRAFT_ID);
        }

        /// <summary>
        /// Gets the current Steering setting.
        /// </summary>
        /// <returns>The Steering setting.</returns>
        private float get_steering_sensitivity()
        {
            return m_controller_settings_controller.GetPayloadById<float>(STEERING_SENSITIVITY_ID);
        }

        /// <summary>
        /// Gets the current Braking setting.
        /// </summary>
        /// <returns>The Braking setting.</returns>
        private float get_brake_sensitivity()
        {
            return m_controller_settings_controller.GetPayloadById<float>(BRAKE_SENSITIVITY_ID);
        }

        /// <summary>
        /// Gets the current Throttle setting.
        /// </summary>
        /// <returns>The Throttle setting.</returns>
        private float get_throttle_sensitivity()
        {
            return m_controller_settings_controller.GetPayloadById<float>(THROTTLE_SENSITIVITY_ID);
        }
        
        /// <summary>
        /// Builds the list first, then registers handlers. The action and request names must match
        /// the strings the handler passes to DoAction and GetValue.
        /// </summary>
        protected override void mach_init()
        {
            init_settings_controller();

            // The PS4 controller image shows only on PS4; every other platform shows the Xbox
            // image.
            PlatformType.Platform platform = PlatformProxy.platformFeatures.GetPlatformType().platform;
            ps4Controller.SetActive(platform == PlatformType.Platform.PS4);
            xboxController.SetActive(!(platform == PlatformType.Platform.PS4));

            // Actions are coroutines run through DoAction. The handler sends EnterTestingState on
            // ALT1, ExitTestingState on CANCEL while testing, SetDefaults on ALT2, and the Select
            // actions on directional input.
            m_msg_handler_registry.RegisterAction("EnterTestingState", enter_testing_state);
            m_msg_handler_registry.RegisterAction("ExitTestingState", exit_testing_state);
            m_msg_handler_registry.RegisterAction("SetDefaults", restore_default_settings);
            m_msg_handler_registry.RegisterAction("SelectUp", select_up);
            m_msg_handler_registry.RegisterAction("SelectDown", select_down);
            m_msg_handler_registry.RegisterAction("SelectLeft", select_left);
            m_msg_handler_registry.RegisterAction("SelectRight", select_right);

            // Requests return values synchronously. The handler reads the bool and float getters
            // to snapshot, compare and save settings.
            m_msg_handler_registry.RegisterRequest<string, int>("GetPayloadById", get_payload_by_id);
            m_msg_handler_registry.RegisterRequest<bool>("GetAllVibration", get_all_vibration);
            m_msg_handler_registry.RegisterRequest<bool>("GetRumbleVibration", get_rumble_vibration);
            m_msg_handler_registry.RegisterRequest<bool>("GetDraftVibration", get_draft_vibration);
            m_msg_handler_registry.RegisterRequest<float>("GetSteeringSensitivity", get_steering_sensitivity);
            m_msg_handler_registry.RegisterRequest<float>("GetBrakeSensitivity", get_brake_sensitivity);
            m_msg_handler_registry.RegisterRequest<float>("GetThrottleSensitivity", get_throttle_sensitivity);
        }

        protected override IEnumerator mach_transition_on()
        {
            // The base transition finishes before the screen's own animator transition plays.
            // mach_transition_off keeps the same order.
            yield return base.mach_transition_on();
            var transition_on = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_ON, false);
            yield return m_anim_system.PlayTransition(transition_on, false);
        }

        protected override IEnumerator mach_transition_off()
        {
            yield return base.mach_transition_off();
            var transition_off = new DORNEMEXAnimator(m_anim, ANIM_TRANSITION_OFF, false);
            yield return m_anim_system.PlayTransition(transition_off, false);
        }
    }
}
