namespace DORNEMEX.UI.Screens.Popups.MachPopup
{
	/// <summary>
	/// A popup button is shown unless it is hidden.
	/// </summary>
	public enum PopupButtonState
	{
		SHOW,
		HIDE,
	}
}
