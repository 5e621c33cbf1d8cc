/*
 * Names the series a league selection can return, with NONE, valued 0, ahead of them.
 */
namespace DORNEMEX.UI.Screens.Common_MachLeagueSelection {
//================================================================================
    public enum Common_MachLeagueSelectionReturnValue {
//================================================================================
        NONE = 0,
        CUP,
        XFINITY,
        TRUCK,
    }
}
