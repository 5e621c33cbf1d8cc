/*
 * Result of a league selection screen: the chosen payload, with GetLeague turning it back into a
 * LeagueType.
 */
namespace DORNEMEX.UI.Screens.Common_MachLeagueSelection {
//================================================================================
    public class Common_MachLeagueSelectionReturn : HandlerReturn {
//================================================================================

        public Common_MachLeagueSelectionReturnValue selection;

        public Common_MachLeagueSelectionReturn() { }

        /// <summary>
        /// Any value other than the three leagues, NONE included, maps to CUP.
        /// </summary>
        public LeagueType GetLeague() {
            switch(selection) {
            case Common_MachLeagueSelectionReturnValue.CUP:    return LeagueType.CUP;
            case Common_MachLeagueSelectionReturnValue.XFINITY: return LeagueType.XFINITY;
            case Common_MachLeagueSelectionReturnValue.TRUCK:   return LeagueType.TRUCK;
            default: break;
            }
            return LeagueType.CUP;
        }
    }
}
