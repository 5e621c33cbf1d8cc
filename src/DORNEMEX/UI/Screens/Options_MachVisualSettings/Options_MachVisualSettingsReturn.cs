/*
 * Holds the visual settings screen's result; EXIT is the first member, so a new return reports
 * EXIT.
 */
using DORNEMEX.UI.MachUI;

namespace DORNEMEX.UI.Screens.Options_MachVisualSettings
{
    public class Options_MachVisualSettingsReturn : HandlerReturn
    {
        public enum ReturnValue
        {
            EXIT,
            NONE
        }

        public ReturnValue selection;
    }
}
