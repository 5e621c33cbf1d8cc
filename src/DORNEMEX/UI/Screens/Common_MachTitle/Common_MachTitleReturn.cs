/*
 * Carries the title screen's result: a please_quit flag, false by default.
 */
using DORNEMEX.GameState;
using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Common_MachTitle
{
    public class Common_MachTitleReturn : HandlerReturn
    {
        public bool please_quit = false;
    }
}
