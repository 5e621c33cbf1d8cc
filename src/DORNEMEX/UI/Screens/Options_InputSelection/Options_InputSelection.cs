/*
 * Shows a horizontal list of three input choices (controller, wheel and config tool) and returns
 * the one the player picks. The screen builds the cards with int payloads 0, 1 and 2 and registers
 * left/right actions and a GetSelection request. The handler polls input each frame, calls these
 * by name, and maps the payload to a return value. Choosing the wheel first runs the wheel setup
 * popup and returns WHEEL only if that popup is accepted, while cancel returns EXIT.
 */
using System.Collections;
using UnityEngine;
using DORNEMEX.Utility.MemCard;
using DORNEMEX.UI.ElementControllers.MachElementControllers;
using DORNEMEX.UI.MachUI;
using DORNEMEX.Utility;
using DORNEMEX.UI.Elements.MachElements;
using DORNEMEX.GameState.Settings;

using System.Collections.Generic;
using DORNEMEX.UI.Screens.Popups.Intro_WheelSetup;

namespace DORNEMEX.UI.Screens.Options_InputSelection
{
    public class Options_InputSelection : AMachScreen
    {
        /// <summary>
        /// Cards, navigation and transitions are all delegated to this list controller.
        /// </summary>
        [SerializeField] InputHorizontalListController m_list_controller;
        [SerializeField] Sprite m_controller_logo;
        [SerializeField] Sprite m_wheel_logo;
        [SerializeField] Sprite m_config_logo;

        const string TITLE = "CHOOSE YOUR INPUT DEVICE";
        const string CONTROLLER_TITLE = "CONTROLLER";
        const string WHEEL_TITLE = "WHEEL";
        const string CONFIG_TITLE = "LAUNCH CONFIG TOOL";

        IEnumerator select_left()
        {
            yield return m_list_controller.SelectLeft();
        }

        IEnumerator select_right()
        {
            yield return m_list_controller.SelectRight();
        }

        /// <summary>
        /// Returns the selected card's payload, not its position in the list.
        /// </summary>
        int get_selection()
        {
            return m_list_controller.GetSelectedPayload<int>();
        }

        InputListDataElement make_input_card_data(string title, Sprite logo, int payload)
        {
            InputListDataElement data = new InputListDataElement(title, logo);
            data.SetPayload(payload);

            return data;
        }
        
        void init_buttons()
        {
            List<InputListDataElement> data = new List<InputListDataElement>();

            // Payloads 0, 1 and 2 are the values the handler's selection branches test for, so
            // changing one here needs the matching change there.
            data.Add(make_input_card_data(CONTROLLER_TITLE, m_controller_logo, 0));
            data.Add(make_input_card_data(WHEEL_TITLE, m_wheel_logo, 1));
            data.Add(make_input_card_data(CONFIG_TITLE, m_config_logo, 2));

            // The controller card starts selected.
            string initial_btn_id = data[0].GetId();

            m_list_controller.Initialize(
                data,
                initial_btn_id,
                m_anim_system);

            m_list_controller.SetTitle(TITLE);
        }

        protected override void mach_init()
        {
            init_buttons();

            m_msg_handler_registry.RegisterAction(
                "SelectLeft",
                select_left);

            m_msg_handler_registry.RegisterAction(
                "SelectRight",
                select_right);

            m_msg_handler_registry.RegisterRequest<int>(
                "GetSelection",
                get_selection);
        }

        /// <summary>
        /// The screen's transitions are just the list's own transitions.
        /// </summary>
        protected override IEnumerator mach_transition_on()
        {
            yield return m_list_controller.TransitionOn();
        }

        protected override IEnumerator mach_transition_off()
        {
            yield return m_list_controller.TransitionOff();
        }
    } // class Options_InputSelection

    /// <summary>
    /// selection starts as EXIT until the handler sets it.
    /// </summary>
    public class Options_InputSelectionReturn : HandlerReturn
    {
        public Options_InputSelectionReturn() { }

        public ReturnValue selection;
        public enum ReturnValue
        {
            EXIT,
            CONTROLLER,
            WHEEL,
            CONFIG
        }
    } // class Options_InputSelectionReturn

    public class Options_InputSelectionHandler :
        AMachScreenHandler<Options_InputSelectionReturn>
    {
        public Options_InputSelectionHandler() : 
            base(typeof(Options_InputSelection).ToString())
        { }

        protected override IEnumerator mach_update()
        {
            bool should_exit = false;
            while (!should_exit)
            {
                if (m_input_state.LEFT)
                {
                    yield return m_screen.DoAction("SelectLeft");
                }
                else if (m_input_state.RIGHT)
                {
                    yield return m_screen.DoAction("SelectRight");
                }
                else if (m_input_state.ACCEPT_BTN)
                {
                    // create a container for result data
                    Options_InputSelectionReturn ret_val = new Options_InputSelectionReturn();
                    // Any value other than 0 or 1 falls through to CONFIG.
                    int selection = m_screen.GetValue<int>("GetSelection");
                    if (selection == 0)
                    {
                        // Controller
                        ret_val.selection =
                            Options_InputSelectionReturn.ReturnValue.CONTROLLER;

                        // Exit from Input Selection
                        should_exit = true;
                    }
                    else if (selection == 1)
                    {
                        Intro_WheelSetupHandler wheel_setup_handler = new Intro_WheelSetupHandler();
                        yield return DORNEMEX.UI.MachUI.MachUIWindowManager.DoScreen(wheel_setup_handler);
                        // Declining wheel setup leaves should_exit false, so the loop stays on
                        // this screen and no return value is set.
                        if (wheel_setup_handler.GetReturnValue().accept)
                        {
                            ret_val.selection = Options_InputSelectionReturn.ReturnValue.WHEEL;
                            should_exit = true;
                        }

                    }
                    else
                    {
                        ret_val.selection =
                            Options_InputSelectionReturn.ReturnValue.CONFIG;
                        should_exit = true;
                    }

                    // if everything's ok...
                    if (should_exit)
                    {
                        // set the return value
                        SetReturnValue(ret_val);
                    }
                }
                else if (m_input_state.CANCEL_BTN)
                {
                    // create a container for result data
                    Options_InputSelectionReturn ret_val = new Options_InputSelectionReturn();
                    ret_val.selection = Options_InputSelectionReturn.ReturnValue.EXIT;

                    // set the return value
                    SetReturnValue(ret_val);

                    // exit from Input Selection
                    should_exit = true;
                }
                // Waits one frame between polls.
                yield return null;

            }
            yield break;

        }

        /// <summary>
        /// The default selection is EXIT.
        /// </summary>
        public override Options_InputSelectionReturn GetExitValue()
        {
            return new Options_InputSelectionReturn();
        }

    } // class Options_InputSelectionHandler
} // namespace DORNEMEX.UI.Screens.Options_InputSelection

//eof
