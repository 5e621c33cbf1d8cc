/*
 * Runs the main menu's input loop and ends it only on accept or cancel, after the return value is
 * set. Accept reads the highlighted entry's payload string from the screen and turns it into a
 * ReturnValue, and cancel hands back an empty result. Up and down ask the screen to move the
 * highlight and wait for that action to finish before input is read again.
 */
using System.Collections;

using DORNEMEX.UI.MachUI;
using DORNEMEX.Types;

namespace DORNEMEX.UI.Screens.Common_MachMainMenu
{
    public class Common_MachMainMenuReturn : HandlerReturn
    {
        /// <summary>
        /// NONE is what cancel and GetExitValue give: back to the title.
        /// </summary>
        public enum ReturnValue
        {
            NONE,
            RACE,
            RACE_SPLITSCREEN,
            CHAMPIONSHIP,
            CHALLENGES,
            CAREER,
            MULTIPLAYER,
            NEWS_FEED_LIVE,
            MY_DRIVER,
            DLC_PACKS,
            OPTIONS
        }

        /// <summary>
        /// Holds NONE, the enum's first member, in any return built without setting it.
        /// </summary>
        public ReturnValue selection;
    }

    public class Common_MachMainMenuHandler : AMachScreenHandler<Common_MachMainMenuReturn>
    {
        public Common_MachMainMenuHandler() : base(typeof(Common_MachMainMenu).ToString())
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
                    string payload = m_screen.GetValue<string>("GetSelectedPayload");
                    Common_MachMainMenuReturn result = new Common_MachMainMenuReturn();
                    // The screen's payload string is matched against the ReturnValue names, so an
                    // entry whose payload is "OPTIONS" gives ReturnValue.OPTIONS.
                    result.selection = new EnumString<Common_MachMainMenuReturn.ReturnValue>(payload).enumVal;
                    SetReturnValue(result);
                    should_exit = true;
                }
                else if (m_input_state.CANCEL_BTN)
                {
                    ClearInput();
                    SetReturnValue(new Common_MachMainMenuReturn());
                    should_exit = true;
                }
                else if (m_input_state.UP)
                {
                    ClearInput();
                    yield return m_screen.DoAction("SelectUp");
                }
                else if (m_input_state.DOWN)
                {
                    ClearInput();
                    yield return m_screen.DoAction("SelectDown");
                }
                else
                {
                    // With no handled button down, wait one frame and check again.
                    yield return null;
                }
            }
        }

        public override Common_MachMainMenuReturn GetExitValue()
        {
            return new Common_MachMainMenuReturn();
        }
    }
}
