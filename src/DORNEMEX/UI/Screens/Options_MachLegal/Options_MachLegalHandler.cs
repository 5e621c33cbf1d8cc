/*
 * Runs the legal screen's input loop until the player presses accept or cancel, and sends scroll
 * messages to the screen meanwhile. SetReturnValue is never called here, and GetExitValue supplies
 * an empty Options_MachLegalReturn.
 */
using System.Collections;

using DORNEMEX.UI.MachUI;
using DORNEMEX.Input;

namespace DORNEMEX.UI.Screens.Options_MachLegal
{
    public class Options_MachLegalReturn : HandlerReturn
    {
    }

    public class Options_MachLegalHandler : AMachScreenHandler<Options_MachLegalReturn>
    {
        public Options_MachLegalHandler() : base(typeof(Options_MachLegal).ToString())
        {
        }

        protected override IEnumerator mach_update()
        {
            bool should_exit = false;
            // Scrolling reads player 0's controls directly with ButtonDown rather than going
            // through m_input_state.
            IPlayerControls pc = InputSys.Global().GetPlayerControls(0);
            while (!should_exit)
            {
                if (pc.ButtonDown(GameDigitalControlType.UI_SCROLL_DOWN))
                {
                    yield return m_screen.DoAction("ScrollLegalDown");
                }
                else if (pc.ButtonDown(GameDigitalControlType.UI_SCROLL_UP))
                {
                    yield return m_screen.DoAction("ScrollLegalUp");
                }

                // This check is not chained to the scroll check, so one pass can scroll and then
                // exit. Accept and cancel lead to the same exit.
                if (m_input_state.ACCEPT_BTN)
                {
                    ClearInput();
                    should_exit = true;
                }
                else if (m_input_state.CANCEL_BTN)
                {
                    ClearInput();
                    should_exit = true;
                }

                yield return null;
            }
            yield break;
        }

        public override Options_MachLegalReturn GetExitValue()
        {
            return new Options_MachLegalReturn();
        }
    }
}
