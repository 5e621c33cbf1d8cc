namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A menu entry of two lines. Both lines make its label, and so its id: entries that share
	/// one line (every team's "CUSTOM") stay apart.
	/// </summary>
	public class MachTwoLineMenuDataElement : MachBasicMenuDataElement
	{
		public readonly string line1;
		public readonly string line2;

		public MachTwoLineMenuDataElement(string line1, string line2, bool is_enabled, bool is_selectable, bool is_visible)
			: base(line1 + "\n" + line2, is_enabled, is_selectable, is_visible)
		{
			this.line1 = line1;
			this.line2 = line2;
		}
	}
}
