namespace DORNEMEX.UI.Screens.Popups.Career_BKMessage
{
    /// <summary>
    /// The team message hands back nothing: the player only reads or watches it.
    /// </summary>
    public class Career_BKMessageReturn : HandlerReturn { }
}
