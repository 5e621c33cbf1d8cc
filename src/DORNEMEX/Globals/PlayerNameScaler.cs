using DORNEMEX.Utility;

namespace DORNEMEX.Globals
{
	/// <summary>
	/// Fits a player's name on one line of a given width.
	/// </summary>
	public static class PlayerNameScaler
	{
		// A name's glyphs are taken as half the font size wide each.
		const float CHAR_WIDTH = 0.5f;

		/// <summary>
		/// The font size at which the name fits the width: the initial size, or smaller. For
		/// example 32 and "VeryLongName" (192 wide) in 144 gives 24.
		/// </summary>
		public static int CalcStringFontSize(int initial_font_size, string name, float width)
		{
			float name_width = (name ?? "").Length * initial_font_size * CHAR_WIDTH;
			if (name_width <= 0f)
			{
				return initial_font_size;
			}
			return StringUtil.CalculateDesiredFontSize(initial_font_size, name_width, width);
		}
	}
}
