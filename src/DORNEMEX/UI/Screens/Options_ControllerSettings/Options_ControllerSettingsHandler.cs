/*
 * Drives the controller settings screen by sending it named actions and requests, and decides when
 * settings reach the player's saved data. On transition on it snapshots every list value;
 * were_changes_made compares against that snapshot to decide whether leaving needs a confirm
 * popup. mach_update loops once per frame in one of two modes. CONFIG routes buttons to screen
 * actions, saving, or leaving. TESTING writes the list values into the live settings temporarily
 * and restores the retained values when the user backs out. Only an accepted save on ACCEPT writes
 * the settings and calls MemCardSystem.Save.
 */
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.Elements;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.UI.MachUI;
using DORNEMEX.UI.Screens.Popups.MachPopup;
using DORNEMEX.Utility.MemCard;
using System.Collections;

namespace DORNEMEX.UI.Screens.Options_ControllerSettings
{
    public class Options_ControllerSettingsReturn : HandlerReturn
    {
        /// <summary>
        /// Only EXIT is ever set by this handler.
        /// </summary>
        public enum ReturnValue
        {
            EXIT,
            NONE,
            ADVANCED,
        }

        public ReturnValue selection;
    }

    public class Options_ControllerSettingsHandler : AMachScreenHandler<Options_ControllerSettingsReturn>
    {
        private enum ScreenMode
        {
            TESTING,
            CONFIG
        }

        /// <summary>
        /// The handler starts in CONFIG; ALT1 and CANCEL switch between the two modes.
        /// </summary>
        private ScreenMode m_screen_mode = ScreenMode.CONFIG;

        /// <summary>
        /// Snapshot of the list values taken in mach_transition_on. It is the baseline for
        /// were_changes_made.
        /// </summary>
        private bool m_all_vibration;
        private bool m_rumble_vibration; 
        private bool m_draft_vibration;
        private float m_steering_sensitivity;
        private float m_brake_sensitivity;
        private float m_throttle_sensitivity;

        //used to temporarily store the settings  
        private int m_temp_rumble;
        /// <summary>
        /// Rumble and draft are kept as ints, matching the settings data fields they are copied
        /// from and restored to.
        /// </summary>
        private int m_temp_draft;
        private float m_temp_steer;
        private float m_temp_brake;
        private float m_temp_throttle;

        public Options_ControllerSettingsHandler() : base(typeof(Options_ControllerSettings).ToString())
        {
        }

        protected override IEnumerator mach_transition_on()
        {
            // Snapshot is taken before the base transition runs.
            m_all_vibration = m_screen.GetValue<bool>("GetAllVibration");
            m_rumble_vibration = m_screen.GetValue<bool>("GetRumbleVibration");
            m_draft_vibration = m_screen.GetValue<bool>("GetDraftVibration");
            m_steering_sensitivity = m_screen.GetValue<float>("GetSteeringSensitivity");
            m_brake_sensitivity = m_screen.GetValue<float>("GetBrakeSensitivity");
            m_throttle_sensitivity = m_screen.GetValue<float>("GetThrottleSensitivity");
            yield return base.mach_transition_on();
        }

        /// <summary>
        /// Writes the list's current values into the shared settings data object, converting bools
        /// to 1 or 0. The master Vibration value is not stored; init_settings_controller derives it
        /// again from the two children.
        /// </summary>
        private void save_settings()
        {
            global::DORNEMEX.GameState.Settings.Data settings_data = global::DORNEMEX.GameState.GSProxy.playerState.GetSettingsData();
            settings_data.rumbleEnabled = (m_screen.GetValue<bool>("GetRumbleVibration")) ? 1 : 0;
            settings_data.draftRumbleEnabled = (m_screen.GetValue<bool>("GetDraftVibration")) ? 1 : 0;
            settings_data.steeringSensitivity = m_screen.GetValue<float>("GetSteeringSensitivity");
            settings_data.brakeSensitivity = m_screen.GetValue<float>("GetBrakeSensitivity");
            settings_data.throttleSensitivity = m_screen.GetValue<float>("GetThrottleSensitivity");
        }

        /// <summary>
        /// Used on entering test mode: it keeps the current settings in the temp fields, then
        /// writes the list values, so testing uses what is on screen.
        /// </summary>
        private void apply_and_retain()
        {
            global::DORNEMEX.GameState.Settings.Data settings_data = global::DORNEMEX.GameState.GSProxy.playerState.GetSettingsData();
            m_temp_rumble = settings_data.rumbleEnabled;
            m_temp_draft = settings_data.draftRumbleEnabled;
            m_temp_steer = settings_data.steeringSensitivity;
            m_temp_brake = settings_data.brakeSensitivity;
            m_temp_throttle = settings_data.throttleSensitivity;
            save_settings();
        }

        /// <summary>
        /// Puts back exactly what apply_and_retain kept, so values written only for testing do not
        /// stay in the settings.
        /// </summary>
        private void revert_to_retained_values()
        {
            global::DORNEMEX.GameState.Settings.Data settings_data = global::DORNEMEX.GameState.GSProxy.playerState.GetSettingsData();
            settings_data.rumbleEnabled = m_temp_rumble;
            settings_data.draftRumbleEnabled = m_temp_draft;
            settings_data.steeringSensitivity = m_temp_steer;
            settings_data.brakeSensitivity = m_temp_brake;
            settings_data.throttleSensitivity = m_temp_throttle;
        }

        protected override IEnumerator mach_update()
        {
            bool should_exit = false;
            while (!should_exit)
            {
                // In TESTING only CANCEL is checked; all other input is ignored until the user
                // backs out.
                switch (m_screen_mode)
                {
                    case ScreenMode.TESTING:
                        if (m_input_state.CANCEL_BTN)
                        {
                            m_screen_mode = ScreenMode.CONFIG;
                            // Settings are reverted before the screen leaves test mode, so the
                            // sliders stop following live input only after the old values are
                            // back.
                            revert_to_retained_values();
                            yield return m_screen.DoAction("ExitTestingState");
                        }
                        break;
                    case ScreenMode.CONFIG:
                        if (m_input_state.ACCEPT_BTN)
                        {
                            // ACCEPT with no changes exits straight away without saving. With
                            // changes, declining the popup keeps the user on the screen.
                            if (were_changes_made())
                            {
                                var popupHandler = new MachPopupHandler();
                                yield return MachUIWindowManager.DoScreen(popupHandler);

                                if (popupHandler.GetReturnValue().accept)
                                {
                                    // Values are written into the settings data before the memory
                                    // card save runs.
                                    save_settings();
                                    yield return MemCardSystem.Save();
                                    // exit_screen always returns true, which ends the loop after
                                    // this pass.
                                    should_exit = exit_screen(Options_ControllerSettingsReturn.ReturnValue.EXIT);
                                }
                            }
                            else
                            {
                                should_exit = exit_screen(Options_ControllerSettingsReturn.ReturnValue.EXIT);
                            }
                        }
                        else if (m_input_state.CANCEL_BTN)
                        {
                            // CANCEL with changes asks before discarding. Discarding writes
                            // nothing, because in CONFIG mode the list edits have not touched the
                            // settings data.
                            if (were_changes_made())
                            {
                                var popupHandler = new MachPopupHandler("Discard Changes",
                                    "Are you sure you would like to discard your changes?",
                                    "Discard",
                                    "Cancel",
                                    true);

                                yield return MachUIWindowManager.DoScreen(popupHandler);

                                if (popupHandler.GetReturnValue().accept)
                                {
                                    should_exit = exit_screen(Options_ControllerSettingsReturn.ReturnValue.EXIT);
                                }
                            }
                            else
                            {
                                should_exit = exit_screen(Options_ControllerSettingsReturn.ReturnValue.EXIT);
                            }
                        }
                        else if (m_input_state.ALT1_BTN)
                        {
                            m_screen_mode = ScreenMode.TESTING;
                            // Settings are applied before the screen switches to its test display.
                            apply_and_retain();
                            yield return m_screen.DoAction("EnterTestingState");
                        }
                        else if(m_input_state.ALT2_BTN)
                        {
                            // Defaults change only the list. They count as changes in
                            // were_changes_made and need ACCEPT to be saved.
                            yield return m_screen.DoAction("SetDefaults");
                        }
                        else if (m_input_state.UP)
                        {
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

                // Runs after every pass, handled or not, before the loop waits one frame with
                // yield return null.
                ClearInput();
                yield return null;
            }
            yield break;
        }

        public override Options_ControllerSettingsReturn GetExitValue()
        {
            // Returns a fresh object whose selection is the enum's default, EXIT, not the value
            // passed to SetReturnValue.
            return new Options_ControllerSettingsReturn();
        }

        /// <summary>
        /// Returns whether or not any changes were made to the settings.
        /// </summary>
        private bool were_changes_made()
        {
            // Floats are compared exactly. Since values only move in the list's 0.1 steps, moving
            // a value away and back usually counts as no change.
            return m_all_vibration != m_screen.GetValue<bool>("GetAllVibration") ||
                m_rumble_vibration != m_screen.GetValue<bool>("GetRumbleVibration") ||
                m_draft_vibration != m_screen.GetValue<bool>("GetDraftVibration") ||
                m_steering_sensitivity != m_screen.GetValue<float>("GetSteeringSensitivity") ||
                m_brake_sensitivity != m_screen.GetValue<float>("GetBrakeSensitivity") ||
                m_throttle_sensitivity != m_screen.GetValue<float>("GetThrottleSensitivity");
        }

        private bool exit_screen(Options_ControllerSettingsReturn.ReturnValue return_value)
        {
            // Stores the chosen return value and reports that the update loop should stop.
            var ret = new Options_ControllerSettingsReturn();
            ret.selection = return_value;
            SetReturnValue(ret);
            return true;
        }
    }
}
