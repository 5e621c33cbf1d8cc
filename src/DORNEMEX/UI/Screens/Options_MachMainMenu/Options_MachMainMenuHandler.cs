/*
 * Drives the options main menu. Up and down move the selection, and accept or cancel ends the
 * screen. The chosen entry is reported through Options_MachMainMenuReturn.selection.
 */
using System.Collections;

using DORNEMEX.UI.MachUI;
using DORNEMEX.Types;

namespace DORNEMEX.UI.Screens.Options_MachMainMenu
{
    public class Options_MachMainMenuReturn : HandlerReturn
    {
        /// <summary>
        /// NONE is the first member, so a newly made return, as used for cancel and by
        /// GetExitValue, has selection NONE.
        /// </summary>
        public enum ReturnValue
        {
            NONE,
            RACE_SETTINGS,
            CONTROLLER,
            SOUND,
            BIRTH_DATE,
            MUSIC_CREDITS,
            LEGAL,
            VISUALS
        }

        public ReturnValue selection;
    }

    public class Options_MachMainMenuHandler : AMachScreenHandler<Options_MachMainMenuReturn>
    {
        public Options_MachMainMenuHandler() : base(typeof(Options_MachMainMenu).ToString())
        {
        }

        protected override IEnumerator mach_update()
        {
            bool should_exit = false;
            while (!should_exit)
            {
                if (m_input_state.ACCEPT_BTN)
                {
                    ClearInput();
                    // The payload is a ReturnValue member name such as SOUND, which EnumString
                    // converts back into ReturnValue.SOUND.
                    string payload = m_screen.GetValue<string>("GetSelectedPayload");
                    Options_MachMainMenuReturn result = new Options_MachMainMenuReturn();
                    EnumString<Options_MachMainMenuReturn.ReturnValue> type_enum = new EnumString<Options_MachMainMenuReturn.ReturnValue>(payload);
                    result.selection = type_enum.enumVal;
                    SetReturnValue(result);
                    should_exit = true;
                }
                else if (m_input_state.CANCEL_BTN)
                {
                    ClearInput();
                    SetReturnValue(new Options_MachMainMenuReturn());
                    should_exit = true;
                }
                else if(m_input_state.UP)
                {
                    // Input is cleared before the action runs. On the up and down branches the
                    // pass yields only through the action's own coroutine; the final else yields
                    // null when nothing was pressed.
                    ClearInput();
                    yield return m_screen.DoAction("SelectUp");
                }
                else if(m_input_state.DOWN)
                {
                    ClearInput();
                    yield return m_screen.DoAction("SelectDown");
                }
                else
                {
                    yield return null;
                }
            }
            yield break;
        }

        public override Options_MachMainMenuReturn GetExitValue()
        {
            return new Options_MachMainMenuReturn();
        }
    }
}
