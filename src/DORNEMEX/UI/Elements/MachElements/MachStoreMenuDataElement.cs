using UnityEngine;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A row of the store's list: its id, the product's name and picture, whether the player owns
	/// it, whether the row is in use and can be selected (a blank row is neither), and what
	/// choosing it gives back. Every row of the store is shown, so visible is not kept.
	/// </summary>
	public class MachStoreMenuDataElement : IMachMenuButtonDisplayable
	{
		public readonly Sprite image;
		public readonly bool purchased;

		readonly string m_id;
		readonly string m_label;
		readonly bool m_is_enabled;
		readonly bool m_is_selectable;
		object m_payload;

		public MachStoreMenuDataElement(string id, string label, Sprite image, bool purchased, bool is_enabled, bool is_selectable, bool is_visible)
		{
			m_id = id;
			m_label = label;
			this.image = image;
			this.purchased = purchased;
			m_is_enabled = is_enabled;
			m_is_selectable = is_selectable;
		}

		public string GetId() { return m_id; }
		public string GetLabel() { return m_label; }
		public bool IsEnabled() { return m_is_enabled; }
		public bool IsSelectable() { return m_is_selectable; }

		public void SetPayload<T>(T payload) { m_payload = payload; }
		public T GetPayload<T>() { return (T)m_payload; }
	}
}
