namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// What a menu button shows.
	/// </summary>
	public interface IMachMenuButtonDisplayable
	{
		string GetId();
		string GetLabel();
	}

	/// <summary>
	/// One entry of a menu: its label, whether it can be used and chosen, and what choosing it
	/// gives back. The label is its id. Every entry is listed; one that is not enabled, not
	/// selectable or not visible can't be chosen.
	/// </summary>
	public class MachBasicMenuDataElement : IMachMenuButtonDisplayable
	{
		readonly string m_label;
		readonly bool m_is_enabled;
		readonly bool m_is_selectable;
		readonly bool m_is_visible;
		object m_payload;

		public MachBasicMenuDataElement(string label) : this(label, true, true, true) { }

		public MachBasicMenuDataElement(string label, bool is_enabled, bool is_selectable, bool is_visible)
		{
			m_label = label;
			m_is_enabled = is_enabled;
			m_is_selectable = is_selectable;
			m_is_visible = is_visible;
		}

		public string GetId() { return m_label; }
		public string GetLabel() { return m_label; }
		public bool IsEnabled() { return m_is_enabled; }
		public bool IsSelectable() { return m_is_enabled && m_is_selectable && m_is_visible; }

		public void SetPayload<T>(T payload) { m_payload = payload; }
		public T GetPayload<T>() { return (T)m_payload; }
	}
}
