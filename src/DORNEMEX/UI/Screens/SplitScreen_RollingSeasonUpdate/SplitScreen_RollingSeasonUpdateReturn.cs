/*
 * Return type for the rolling season screen; it adds no fields.
 */
using DORNEMEX.UI.MachUI;
using UnityEngine;

namespace DORNEMEX.UI.Screens.SplitScreen_RollingSeasonUpdate
{
    public class SplitScreen_RollingSeasonUpdateReturn : HandlerReturn
    {

    }
}
