/*
 * Presents the steering-wheel options as a list of setting rows seeded from the player's settings
 * data, and lets the player edit, test, reset, save or discard them. The handler drives
 * everything. Each frame it reads input and calls into the screen by string name through DoAction
 * and GetValue, which reach the actions and requests that mach_init registers. On entry the
 * handler snapshots the row values so it can detect edits. Test mode copies the settings data
 * aside, writes the edited rows into it, and mirrors live analog input onto sliders until cancel
 * restores the copy.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.GameState.Settings;
using DORNEMEX.GameState;
using DORNEMEX.Input;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.Elements;
using DORNEMEX.Utility.MemCard;

namespace DORNEMEX.UI.Screens.Options_ControllerSettingsWheel
{
    /// <summary>
    /// Screen side: it owns the list widget, sliders and prompts, and exposes them only through the
    /// named actions and requests registered in mach_init.
    /// </summary>
    public class Options_ControllerSettingsWheel : AMachScreen
    {
        /// <summary>
        /// Holds all eight setting rows; every getter below reads a row's payload by one of the ID
        /// constants, so those IDs must match the ones used when the rows are built.
        /// </summary>
        [SerializeField] MachBasicVerticalListController m_controller_settings_controller;
        [SerializeField] GameObject m_prompt_controller;

        /// <summary>
        /// Only one of these two test panels is active at a time; mach_init picks which one from
        /// should_show_steering_range.
        /// </summary>
        [SerializeField] GameObject m_non_pc_test_display;
        [SerializeField] GameObject m_pc_test_display;
        /// <summary>
        /// Every slider in an array gets the same analog value each frame in Update, so several
        /// displays can show one input.
        /// </summary>
        [SerializeField] MUI_Slider[] m_brake_slider;
        [SerializeField] MUI_Slider[] m_throttle_slider;
        [SerializeField] MUI_Slider[] m_steering_slider;

        /// <summary>
        /// These prompts switch between an ALT1 "Test Sensitivity" prompt and a CANCEL "Back"
        /// prompt on entering and leaving test mode.
        /// </summary>
        [SerializeField] MUI_ButtonPrompt[] m_test_prompt;
        [SerializeField] GameObject[] m_test_highlight;

        /// <summary>
        /// Row IDs are keys into the list and are never seen by the handler, which uses request
        /// names instead; the leading spaces in IMPACT_EFFECTS_ID are part of the key, so every
        /// lookup must go through the constant.
        /// </summary>
        const string DEVICE_ROTATION_RANGE_ID = "Device Rotation Range";
        const string STEERING_SENSITIVITY_ID = "Steering Sensitivity";
        const string BRAKE_SENSITIVITY_ID = "Brake Sensitivity";
        const string THROTTLE_SENSITIVITY_ID = "Throttle Sensitivity";
        const string FORCE_FEEDBACK_STRENGTH_ID = "Force Feedback Strength";
        const string IMPACT_EFFECTS_ID = "    Impact Effects";
        const string SHIFT_TYPE_ID = "Shift Type";
        const string CLUTCH_W_STICK_SHIFT_ID = "Clutch w/ Stick Shift";

        /// <summary>
        /// Set and cleared only by the enter/exit testing actions, and read by Update every frame.
        /// </summary>
        bool m_testing_controls_enabled = false;

        /// <summary>
        /// Always returns false, so the rotation-range row stays hidden, the non-PC test display is
        /// shown and restoring defaults leaves the range row alone.
        /// </summary>
        bool should_show_steering_range()
        {
            return false;
        }

        /// <summary>
        /// While testing, copies player 0's brake, throttle and steer analog values onto the
        /// matching sliders every frame; otherwise it holds all sliders at zero so they sit empty
        /// outside test mode.
        /// </summary>
        void Update()
        {
            if (m_testing_controls_enabled)
            {
                // Reads player slot 0 only, so the test display reflects just that player's
                // device.
                IPlayerControls player_controls = InputSys.Global().GetPlayerControls(0);
                IGameControllerState state = player_controls.GetGameControllerState();

                foreach (MUI_Slider ctrl in m_brake_slider)
                {
                    ctrl.selectedAmt = state.GetAnalog(GameAnalogControlType.BRAKE);
                }
                foreach (MUI_Slider ctrl in m_throttle_slider)
                {
                    ctrl.selectedAmt = state.GetAnalog(GameAnalogControlType.THROTTLE);
                }
                foreach (MUI_Slider ctrl in m_steering_slider)
                {
                    ctrl.selectedAmt = state.GetAnalog(GameAnalogControlType.STEER);
                }
            }
            else
            {
                foreach (MUI_Slider ctrl in m_brake_slider)
                {
                    ctrl.selectedAmt = 0.0f;
                }
                foreach (MUI_Slider ctrl in m_throttle_slider)
                {
                    ctrl.selectedAmt = 0.0f;
                }
                foreach (MUI_Slider ctrl in m_steering_slider)
                {
                    ctrl.selectedAmt = 0.0f;
                }
            }
        }

        /// <summary>
        /// The four select coroutines forward navigation to the list so the handler can drive it by
        /// action name alone.
        /// </summary>
        IEnumerator select_up()
        {
            yield return m_controller_settings_controller.SelectUp();
        }

        IEnumerator select_down()
        {
            yield return m_controller_settings_controller.SelectDown();
        }

        IEnumerator select_left()
        {
            yield return m_controller_settings_controller.SelectLeft();
        }

        IEnumerator select_right()
        {
            yield return m_controller_settings_controller.SelectRight();
        }



        /// <summary>
        /// Registered as the generic GetPayloadById request; it always reads the payload as int, so
        /// it only suits int-valued rows such as the rotation range index.
        /// </summary>
        int get_payload_by_id(string id)
        {
            return m_controller_settings_controller.GetPayloadById<int>(id);
        }

        /// <summary>
        /// Builds all eight rows from the current settings data, each with its initial selection
        /// given as a string that must name one of that row's nodes.
        /// </summary>
        void init_settings_controller()
        {
            List<string> wheel_rotation_list = new List<string>();

            string[] settings_on_off = { "Off", "On" };

            string[] clutch_options = { "Paddle", "Stick Shift" };

            Data settings = GSProxy.playerState.GetSettingsData();

            List<MachVListSubDataElement> list_options = new List<MachVListSubDataElement>();

            // Find range idx and display.
            int[] rotation_values = Options_ControllerSettingsWheelHandler.GetWheelRotationRangeList();
            // Labels follow the order of the range list, so a row index maps straight back into
            // GetWheelRotationRangeList; e.g. index 3 shows "360 degrees".
            for (int i = 0; i < rotation_values.Length; i++)
            {
                wheel_rotation_list.Add(rotation_values[i] + " degrees");
            }
            // A saved range that is not in the list falls back to index 0 (90 degrees) rather than
            // failing.
            int current_range_idx = Options_ControllerSettingsWheelHandler.FindSteeringRangeIdx(settings.steeringRange);

            list_options.Add(MachDataElementUtil.MakeVListSubDataElement(
                DEVICE_ROTATION_RANGE_ID,
                MachDataElementUtil.CreateControlNodes(wheel_rotation_list.ToArray()),
                current_range_idx.ToString()
                ));

            // Sensitivity-style rows run from 0.0 to 1.0 in steps of 0.1; the saved value is
            // formatted with one decimal ("N1") so it names one of those nodes, e.g. 0.5 becomes
            // "0.5".
            list_options.Add(MachDataElementUtil.MakeVListSubDataElement(
                    STEERING_SENSITIVITY_ID,
                    MachDataElementUtil.CreateControlNodes(0.0f, 1.0f, 0.1f),
                    settings.wheelSteeringSensitivity.ToString("N1")
                ));

            list_options.Add(MachDataElementUtil.MakeVListSubDataElement(
                    BRAKE_SENSITIVITY_ID,
                    MachDataElementUtil.CreateControlNodes(0.0f, 1.0f, 0.1f),
                    settings.wheelBrakeSensitivity.ToString("N1")
                ));

            list_options.Add(MachDataElementUtil.MakeVListSubDataElement(
                    THROTTLE_SENSITIVITY_ID,
                    MachDataElementUtil.CreateControlNodes(0.0f, 1.0f, 0.1f),
                    settings.wheelThrottleSensitivity.ToString("N1")
                ));

            list_options.Add(MachDataElementUtil.MakeVListSubDataElement(
                    FORCE_FEEDBACK_STRENGTH_ID,
                    MachDataElementUtil.CreateControlNodes(0.0f, 1.0f, 0.1f),
                    settings.wheelForceFeedbackStrength.ToString("N1")
                ));

            // Bool rows are selected through bool.ToString(), which gives "True" or "False".
            list_options.Add(MachDataElementUtil.MakeVListSubDataElement(
                    IMPACT_EFFECTS_ID,
                    MachDataElementUtil.CreateBoolControlNodes(settings_on_off, false),
                    settings.wheelForceEffectsOn.ToString()
                ));

            // Shift type nodes come from the ShiftType enum with the two labels, and the row is
            // selected by the enum member's name.
            list_options.Add(MachDataElementUtil.MakeVListSubDataElement(
                     SHIFT_TYPE_ID,
                     MachDataElementUtil.CreateControlNodes(typeof(ShiftType), clutch_options),
                     settings.wheelShiftType.ToString()
                ));

            list_options.Add(MachDataElementUtil.MakeVListSubDataElement(
                    CLUTCH_W_STICK_SHIFT_ID,
                    MachDataElementUtil.CreateBoolControlNodes(settings_on_off, false),
                    settings.wheelClutchOn.ToString()
                ));

            // The first row added, the rotation range, becomes the initially selected button.
            IMachMenuButtonDisplayable initial_vlist_data = list_options[0];
            string initial_btn_ID = initial_vlist_data.GetId();

            // m_anim_system is inherited from the base screen and handed to the list for its own
            // animations.
            m_controller_settings_controller.Initialize(list_options, initial_btn_ID, m_anim_system);
        }

        /// <summary>
        /// Moves each row's selection to the default for the player's current experience setting
        /// without touching the settings data, so the handler treats the reset as an ordinary edit
        /// in were_changes_made and only keeps it if the player accepts.
        /// </summary>
        IEnumerator restore_default_settings()
        {
            Data default_settings = Defaults.MakeDefaults(GSProxy.playerState.GetSettingsData().experience);

            if (should_show_steering_range())
            {
                int range_idx = Options_ControllerSettingsWheelHandler.FindSteeringRangeIdx(default_settings.steeringRange);
                // The index, not the degree value, selects the node, matching how
                // init_settings_controller built this row.
                m_controller_settings_controller.SetSubControlSelectedById(DEVICE_ROTATION_RANGE_ID, range_idx.ToString());
            }

            m_controller_settings_controller.SetSubControlSelectedById(STEERING_SENSITIVITY_ID, default_settings.wheelSteeringSensitivity.ToString("N1"));
            m_controller_settings_controller.SetSubControlSelectedById(BRAKE_SENSITIVITY_ID, default_settings.wheelBrakeSensitivity.ToString("N1"));
            m_controller_settings_controller.SetSubControlSelectedById(THROTTLE_SENSITIVITY_ID, default_settings.wheelThrottleSensitivity.ToString("N1"));
            m_controller_settings_controller.SetSubControlSelectedById(FORCE_FEEDBACK_STRENGTH_ID, default_settings.wheelForceFeedbackStrength.ToString("N1"));
            m_controller_settings_controller.SetSubControlSelectedById(IMPACT_EFFECTS_ID, default_settings.wheelForceEffectsOn.ToString());
            m_controller_settings_controller.SetSubControlSelectedById(SHIFT_TYPE_ID, default_settings.wheelShiftType.ToString());
            m_controller_settings_controller.SetSubControlSelectedById(CLUTCH_W_STICK_SHIFT_ID, default_settings.wheelClutchOn.ToString());

            yield break;
        }

        /// <summary>
        /// Switches the prompts to a CANCEL "Back" prompt, hides the normal prompt bar, shows the
        /// test highlights and disables the list, while the flag starts live input mirroring in
        /// Update.
        /// </summary>
        IEnumerator enter_testing_state()
        {
            m_testing_controls_enabled = true;

            foreach (MUI_ButtonPrompt prompt in m_test_prompt)
            {
                prompt.buttonPromptButton = CONTROLLER_BUTTONS.CANCEL;
                prompt.UpdateData();
                prompt.SetButtonPromptText("Back");
            }

            m_prompt_controller.SetActive(false);

            foreach (GameObject gobj in m_test_highlight)
            {
                gobj.SetActive(true);
            }

            // Disabling the list takes it out of use while testing; exit_testing_state turns it
            // back on.
            m_controller_settings_controller.SetEnabled(false);
            yield break;
        }

        /// <summary>
        /// Exact reverse of enter_testing_state; the handler restores the settings data itself
        /// before it runs this.
        /// </summary>
        IEnumerator exit_testing_state()
        {
            m_testing_controls_enabled = false;

            foreach (MUI_ButtonPrompt prompt in m_test_prompt)
            {
                prompt.buttonPromptButton = CONTROLLER_BUTTONS.ALT1;
                prompt.UpdateData();
                prompt.SetButtonPromptText("Test Sensitivity");
            }

            m_prompt_controller.SetActive(true);

            foreach (GameObject gobj in m_test_highlight)
            {
                gobj.SetActive(false);
            }
            m_controller_settings_controller.SetEnabled(true);
            yield break;
        }

        /// <summary>
        /// Typed readers, one per request the handler uses; the generic type must match the payload
        /// type of that row's nodes.
        /// </summary>
        int get_steering_range_idx()
        {
            return m_controller_settings_controller.GetPayloadById<int>(DEVICE_ROTATION_RANGE_ID);
        }

        float get_steering_sensitivity()
        {
            return m_controller_settings_controller.GetPayloadById<float>(STEERING_SENSITIVITY_ID);
        }

        float get_brake_sensitivity()
        {
            return m_controller_settings_controller.GetPayloadById<float>(BRAKE_SENSITIVITY_ID);
        }

        float get_throttle_sensitivity()
        {
            return m_controller_settings_controller.GetPayloadById<float>(THROTTLE_SENSITIVITY_ID);
        }

        float get_force_feedback_strength()
        {
            return m_controller_settings_controller.GetPayloadById<float>(FORCE_FEEDBACK_STRENGTH_ID);
        }

        bool get_force_effects()
        {
            return m_controller_settings_controller.GetPayloadById<bool>(IMPACT_EFFECTS_ID);
        }

        ShiftType get_shift_type()
        {
            return m_controller_settings_controller.GetPayloadById<ShiftType>(SHIFT_TYPE_ID);
        }

        bool get_wheel_clutch_on()
        {
            return m_controller_settings_controller.GetPayloadById<bool>(CLUTCH_W_STICK_SHIFT_ID);
        }


        /// <summary>
        /// The rows must exist before the range row's enabled, selectable and visible flags can be
        /// set, so the list is built first.
        /// </summary>
        protected override void mach_init()
        {
            init_settings_controller();

            if (should_show_steering_range())
            {
                m_controller_settings_controller.SetIsEnabledById(DEVICE_ROTATION_RANGE_ID, true);
                m_controller_settings_controller.SetIsSelectableById(DEVICE_ROTATION_RANGE_ID, true);
                m_controller_settings_controller.SetIsVisibleById(DEVICE_ROTATION_RANGE_ID, true);

                m_pc_test_display.SetActive(true);
                m_non_pc_test_display.SetActive(false);
            }
            else
            {
                m_controller_settings_controller.SetIsEnabledById(DEVICE_ROTATION_RANGE_ID, false);
                m_controller_settings_controller.SetIsSelectableById(DEVICE_ROTATION_RANGE_ID, false);
                m_controller_settings_controller.SetIsVisibleById(DEVICE_ROTATION_RANGE_ID, false);

                m_pc_test_display.SetActive(false);
                m_non_pc_test_display.SetActive(true);
            }

            // The names registered here are the strings the handler passes to DoAction and
            // GetValue; renaming one side alone breaks the link.
            m_msg_handler_registry.RegisterAction(
                "EnterTestingState",
                enter_testing_state);

            m_msg_handler_registry.RegisterAction(
                "ExitTestingState",
                exit_testing_state);

            m_msg_handler_registry.RegisterAction(
                "SetDefaults",
                restore_default_settings);

            m_msg_handler_registry.RegisterAction(
                "SelectUp",
                select_up);

            m_msg_handler_registry.RegisterAction(
                "SelectDown",
                select_down);

            m_msg_handler_registry.RegisterAction(
                "SelectLeft",
                select_left);

            m_msg_handler_registry.RegisterAction(
                "SelectRight",
                select_right);

            // Unlike the typed requests below, this one takes the row ID as an argument and
            // answers with an int.
            m_msg_handler_registry.RegisterRequest<string, int>(
                "GetPayloadById",
                get_payload_by_id);

            m_msg_handler_registry.RegisterRequest<int>(
                "GetSteeringRangeIdx",
                get_steering_range_idx);

            m_msg_handler_registry.RegisterRequest<float>(
                "GetSteeringSensitivity",
                get_steering_sensitivity);

            m_msg_handler_registry.RegisterRequest<float>(
                "GetBrakeSensitivity",
                get_brake_sensitivity);

            m_msg_handler_registry.RegisterRequest<float>(
                "GetThrottleSensitivity",
                get_throttle_sensitivity);

            m_msg_handler_registry.RegisterRequest<float>(
                "GetForceFeedbackStrength",
                get_force_feedback_strength);

            m_msg_handler_registry.RegisterRequest<bool>(
                "GetForceEffects",
                get_force_effects);

            m_msg_handler_registry.RegisterRequest<ShiftType>(
                "GetShiftType",
                get_shift_type);

            m_msg_handler_registry.RegisterRequest<bool>(
                "GetWheelClutchOn",
                get_wheel_clutch_on);
        }

        [SerializeField]
        Animator m_anim;
        const string ANIM_TRANSITION_ON = "TransitionOn";
        const string ANIM_TRANSITION_OFF = "TransitionOff";

        /// <summary>
        /// Runs the base transition first, then plays the screen's own TransitionOn animator state
        /// and waits for it to finish.
        /// </summary>
        protected override IEnumerator mach_transition_on()
        {
            yield return base.mach_transition_on();

            DORNEMEXAnimator transition_on = new DORNEMEXAnimator(
                m_anim,
                ANIM_TRANSITION_ON,
                false);

            yield return m_anim_system.PlayTransition(
                transition_on,
                false);
        }

        /// <summary>
        /// Same order as transition on, but plays the TransitionOff state.
        /// </summary>
        protected override IEnumerator mach_transition_off()
        {
            yield return base.mach_transition_off();

            DORNEMEXAnimator transition_off = new DORNEMEXAnimator(
                m_anim,
                ANIM_TRANSITION_OFF,
                false);

            yield return m_anim_system.PlayTransition(
                transition_off,
                false);
        }
    } // class Options_ControllerSettingsWheel

    /// <summary>
    /// Result handed back to the caller; selection starts as EXIT, the enum's first member, until
    /// exit_screen sets it.
    /// </summary>
    public class Options_ControllerSettingsWheelReturn : HandlerReturn
    {
        public Options_ControllerSettingsWheelReturn() { }

        public ReturnValue selection;
        public enum ReturnValue
        {
            EXIT,
            NONE,
            ADVANCED
        }
    } // class Options_ControllerSettingsWheelReturn

    /// <summary>
    /// Handler side: runs the input loop for the screen and decides when to save, revert or exit.
    /// </summary>
    public class Options_ControllerSettingsWheelHandler :
        AMachScreenHandler<Options_ControllerSettingsWheelReturn>
    {
        /// <summary>
        /// In CONFIG the player edits rows; in TESTING the handler only waits for cancel while the
        /// screen shows live input.
        /// </summary>
        enum ScreenMode
        {
            TESTING,
            CONFIG
        }

        /// <summary>
        /// Snapshot of the row values taken when the screen opens, which were_changes_made compares
        /// against the current rows.
        /// </summary>
        int m_wheel_rotation_range_idx;
        float m_steering_sensitivity;
        float m_brake_sensitivity;
        float m_throttle_sensitivity;
        float m_force_feedback_strength;
        bool m_impact_effects;
        ShiftType m_shift_type;
        bool m_wheel_clutch;

        /// <summary>
        /// Copy of the settings data taken just before test mode and written back when test mode
        /// ends.
        /// </summary>
        int m_temp_wheel_rotation_range_idx;
        float m_temp_steering_sensitivity;
        float m_temp_brake_sensitivity;
        float m_temp_throttle_sensitivity;
        float m_temp_force_feedback_strength;
        bool m_temp_impact_effects;
        ShiftType m_temp_shift_type;
        bool m_temp_wheel_clutch;

        ScreenMode m_screen_mode = ScreenMode.CONFIG;

        public Options_ControllerSettingsWheelHandler() :
            base(typeof(Options_ControllerSettingsWheel).ToString())
        { }

        protected override IEnumerator mach_transition_on()
        {
            // The snapshot is taken before the base transition runs.
            m_wheel_rotation_range_idx = m_screen.GetValue<int>("GetSteeringRangeIdx");
            m_steering_sensitivity = m_screen.GetValue<float>("GetSteeringSensitivity");
            m_brake_sensitivity = m_screen.GetValue<float>("GetBrakeSensitivity");
            m_throttle_sensitivity = m_screen.GetValue<float>("GetThrottleSensitivity");
            m_force_feedback_strength = m_screen.GetValue<float>("GetForceFeedbackStrength");
            m_impact_effects = m_screen.GetValue<bool>("GetForceEffects");
            m_shift_type = m_screen.GetValue<ShiftType>("GetShiftType");
            m_wheel_clutch = m_screen.GetValue<bool>("GetWheelClutchOn");

            yield return base.mach_transition_on();
        }

        void save_settings()
        {
            Data settings_data = GSProxy.playerState.GetSettingsData();

            // The range row stores the degree value, not the index; e.g. index 5 stores 720.
            settings_data.steeringRange = GetWheelRotationRangeList()[m_screen.GetValue<int>("GetSteeringRangeIdx")];
            settings_data.wheelSteeringSensitivity = m_screen.GetValue<float>("GetSteeringSensitivity");
            settings_data.wheelBrakeSensitivity = m_screen.GetValue<float>("GetBrakeSensitivity");
            settings_data.wheelThrottleSensitivity = m_screen.GetValue<float>("GetThrottleSensitivity");
            settings_data.wheelForceFeedbackStrength = m_screen.GetValue<float>("GetForceFeedbackStrength");
            settings_data.wheelForceEffectsOn = m_screen.GetValue<bool>("GetForceEffects");
            settings_data.wheelShiftType = m_screen.GetValue<ShiftType>("GetShiftType");
            settings_data.wheelClutchOn = m_screen.GetValue<bool>("GetWheelClutchOn");
        }

        /// <summary>
        /// Retains the current settings first, then writes the edited rows, so test mode uses the
        /// edits and revert_to_retained_values can undo them; swapping the two steps would retain
        /// the edits and lose the originals.
        /// </summary>
        void apply_and_retain()
        {
            Data settings_data = GSProxy.playerState.GetSettingsData();

            m_temp_wheel_rotation_range_idx = FindSteeringRangeIdx(settings_data.steeringRange);
            m_temp_steering_sensitivity = settings_data.wheelSteeringSensitivity;
            m_temp_brake_sensitivity = settings_data.wheelBrakeSensitivity;
            m_temp_throttle_sensitivity = settings_data.wheelThrottleSensitivity;
            m_temp_force_feedback_strength = settings_data.wheelForceFeedbackStrength;
            m_temp_impact_effects = settings_data.wheelForceEffectsOn;
            m_temp_shift_type = settings_data.wheelShiftType;
            m_temp_wheel_clutch = settings_data.wheelClutchOn;

            save_settings();
        }

        // The rotation range index and the array of all candidate values aren't accessed 
        // elsewhere, so we just keep them in one place instead of trying to attach them
        // to the wheel or something.
        public static int[] GetWheelRotationRangeList()
        {
            // A new array is built on each call, so a caller that changes it can't affect any
            // other caller.
            int[] steering_ranges = { 90, 180, 270, 360, 540, 720, 900 };
            return steering_ranges;
        }

        /// <summary>
        /// Returns the list index of an exact degree value, or 0 when the value is absent; e.g. 540
        /// gives 4, while 450 gives 0.
        /// </summary>
        public static int FindSteeringRangeIdx(int range)
        {
            var ranges = GetWheelRotationRangeList();
            int idx = System.Array.FindIndex(ranges, x => x == range);
            if (idx < 0)
            {
                idx = 0;
            }
            return idx;
        }

        /// <summary>
        /// Writes the retained copy back; test mode is the only path that changes the settings data
        /// before Accept, so this returns it to its state before testing.
        /// </summary>
        void revert_to_retained_values()
        {
            Data settings_data = GSProxy.playerState.GetSettingsData();

            settings_data.steeringRange = GetWheelRotationRangeList()[m_temp_wheel_rotation_range_idx];
            settings_data.wheelSteeringSensitivity = m_temp_steering_sensitivity;
            settings_data.wheelBrakeSensitivity = m_temp_brake_sensitivity;
            settings_data.wheelThrottleSensitivity = m_temp_throttle_sensitivity;
            settings_data.wheelForceFeedbackStrength = m_temp_force_feedback_strength;
            settings_data.wheelForceEffectsOn = m_temp_impact_effects;
            settings_data.wheelShiftType = m_temp_shift_type;
            settings_data.wheelClutchOn = m_temp_wheel_clutch;
        }

        /// <summary>
        /// Loops once per frame until exit_screen sets should_exit; the else-if chain handles at
        /// most one input per frame, in the order shown.
        /// </summary>
        protected override IEnumerator mach_update()
        {
            bool should_exit = false;
            while (!should_exit)
            {
                switch (m_screen_mode)
                {
                    case ScreenMode.TESTING:
                        {
                            // Only cancel leaves test mode; the mode is switched and the settings
                            // restored before the screen action runs.
                            if (m_input_state.CANCEL_BTN)
                            {
                                m_screen_mode = ScreenMode.CONFIG;
                                revert_to_retained_values();
                                yield return m_screen.DoAction("ExitTestingState");
                            }
                            break;
                        }
                    case ScreenMode.CONFIG:
                        {
                            // Accept with edits asks for confirmation using the popup's default
                            // content; only acceptance saves to the settings data and the memory
                            // card and then exits, otherwise the loop stays in CONFIG.
                            if (m_input_state.ACCEPT_BTN)
                            {
                                if (were_changes_made())
                                {
                                    DORNEMEX.UI.Screens.Popups.MachPopup.MachPopupHandler popupHandler = new DORNEMEX.UI.Screens.Popups.MachPopup.MachPopupHandler();

                                    yield return MachUI.MachUIWindowManager.DoScreen(popupHandler);

                                    if (popupHandler.GetReturnValue().accept)
                                    {
                                        save_settings();

                                        // Waits for the memory card save to finish before leaving
                                        // the screen.
                                        yield return MemCardSystem.Save();

                                        should_exit = exit_screen(Options_ControllerSettingsWheelReturn.ReturnValue.EXIT);
                                    }
                                }
                                else
                                {
                                    should_exit = exit_screen(Options_ControllerSettingsWheelReturn.ReturnValue.EXIT);
                                }
                            }
                            else if (m_input_state.CANCEL_BTN)
                            {
                                // Cancel with edits asks whether to discard them; accepting exits
                                // without calling save_settings, so the settings data keeps its
                                // earlier values, while choosing Cancel stays on the screen.
                                if (were_changes_made())
                                {
                                    DORNEMEX.UI.Screens.Popups.MachPopup.MachPopupHandler popupHandler = new DORNEMEX.UI.Screens.Popups.MachPopup.MachPopupHandler(
                                        "Discard Changes",
                                        "Are you sure you would like to discard your changes?",
                                        "Discard",
                                        "Cancel",
                                        true);

                                    yield return MachUI.MachUIWindowManager.DoScreen(popupHandler);

                                    if (popupHandler.GetReturnValue().accept)
                                    {
                                        should_exit = exit_screen(Options_ControllerSettingsWheelReturn.ReturnValue.EXIT);
                                    }
                                }
                                else
                                {
                                    should_exit = exit_screen(Options_ControllerSettingsWheelReturn.ReturnValue.EXIT);
                                }
                            }
                            else if (m_input_state.ALT1_BTN)
                            {
                                // The mode is set before the action runs, so the next frame
                                // already takes the TESTING branch.
                                m_screen_mode = ScreenMode.TESTING;
                                apply_and_retain();
                                yield return m_screen.DoAction("EnterTestingState");
                            }
                            else if (m_input_state.ALT2_BTN)
                            {
                                // Defaults change only the rows; they are kept only if the player
                                // later accepts.
                                yield return m_screen.DoAction("SetDefaults");
                            }
                            else if (m_input_state.UP)
                            {
                                // Navigation actions run to completion before the next frame's
                                // input is read.
                                yield return m_screen.DoAction("SelectUp");
                            }
                            else if (m_input_state.DOWN)
                            {
                                yield return m_screen.DoAction("SelectDown");
                            }
                            else if (m_input_state.RIGHT)
                            {
                                yield return m_screen.DoAction("SelectRight");
                            }
                            else if (m_input_state.LEFT)
                            {
                                yield return m_screen.DoAction("SelectLeft");
                            }
                            break;
                        }
                } // switch mode

                // Clears the input state after each frame's handling, including frames that waited
                // on a popup or action.
                ClearInput();
                yield return null;
            } // while

            yield break;
        } // mach_update

        /// <summary>
        /// Fallback result whose selection is EXIT by default.
        /// </summary>
        public override Options_ControllerSettingsWheelReturn GetExitValue()
        {
            return new Options_ControllerSettingsWheelReturn();
        }

        /// <summary>
        /// A difference in any one row from the opening snapshot counts as a change; floats are
        /// compared exactly.
        /// </summary>
        bool were_changes_made()
        {
            if (m_wheel_rotation_range_idx != m_screen.GetValue<int>("GetSteeringRangeIdx") ||
                m_steering_sensitivity != m_screen.GetValue<float>("GetSteeringSensitivity") ||
                m_brake_sensitivity != m_screen.GetValue<float>("GetBrakeSensitivity") ||
                m_throttle_sensitivity != m_screen.GetValue<float>("GetThrottleSensitivity") ||
                m_force_feedback_strength != m_screen.GetValue<float>("GetForceFeedbackStrength") ||
                m_impact_effects != m_screen.GetValue<bool>("GetForceEffects") ||
                m_shift_type != m_screen.GetValue<ShiftType>("GetShiftType") ||
                m_wheel_clutch != m_screen.GetValue<bool>("GetWheelClutchOn"))

            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stores the result and returns true so callers can assign it straight to should_exit.
        /// </summary>
        bool exit_screen(Options_ControllerSettingsWheelReturn.ReturnValue return_value)
        {
            Options_ControllerSettingsWheelReturn exit_result = new Options_ControllerSettingsWheelReturn();
            exit_result.selection = return_value;
            SetReturnValue(exit_result);
            return true;
        }
    } // class Options_ControllerSettingsWheelHandler
} // namespace DORNEMEX.UI.Screens.Options_ControllerSettingsWheel
