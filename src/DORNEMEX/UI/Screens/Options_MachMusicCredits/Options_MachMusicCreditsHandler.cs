/*
 * Waits on the music credits screen until accept or cancel is pressed, and both end the screen the
 * same way. The loop yields one frame per pass. SetReturnValue is never called here, and
 * GetExitValue supplies an empty Options_MachMusicCreditsReturn.
 */
using System.Collections;

using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Options_MachMusicCredits
{
    public class Options_MachMusicCreditsReturn : HandlerReturn
    {
    }

    public class Options_MachMusicCreditsHandler : AMachScreenHandler<Options_MachMusicCreditsReturn>
    {
        public Options_MachMusicCreditsHandler() : base(typeof(Options_MachMusicCredits).ToString())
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

        public override Options_MachMusicCreditsReturn GetExitValue()
        {
            return new Options_MachMusicCreditsReturn();
        }
    }
}
