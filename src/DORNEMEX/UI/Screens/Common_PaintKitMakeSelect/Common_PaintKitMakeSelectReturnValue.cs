namespace DORNEMEX.UI.Screens.Common_PaintKitMakeSelect
{
	/// <summary>
	/// NONE is what cancel gives; the makes follow, spelt and ordered as the CarModel values, since
	/// the screen matches them by name and its logos by position.
	/// </summary>
	public enum Common_PaintKitMakeSelectReturnValue
	{
		NONE = 0,
		FORD,
		CHEVY,
		TOYOTA,
	}
}
