namespace DORNEMEX.UI.Screens
{
	/// <summary>
	/// What a screen's handler hands back when the screen is done.
	/// </summary>
	public class HandlerReturn
	{
	}
}
