using UnityEngine;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A series' entry of a menu: its short name, its logo, and whether it stands for a contract.
	/// </summary>
	public class MachLeagueDataElement : MachBasicMenuDataElement
	{
		public readonly Sprite logo;
		public readonly bool isContract;

		public MachLeagueDataElement(string label, Sprite logo, bool is_contract, bool is_enabled, bool is_selectable, bool is_visible)
			: base(label, is_enabled, is_selectable, is_visible)
		{
			this.logo = logo;
			isContract = is_contract;
		}
	}
}
