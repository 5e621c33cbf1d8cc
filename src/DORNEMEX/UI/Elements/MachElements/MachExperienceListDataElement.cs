using UnityEngine;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A card of the driving-experience picker: an input-device card with a description.
	/// </summary>
	public class MachExperienceListDataElement : InputListDataElement
	{
		public readonly string body;

		public MachExperienceListDataElement(string title, string body, Sprite logo) : base(title, logo)
		{
			this.body = body;
		}
	}
}
