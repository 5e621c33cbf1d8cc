using UnityEngine;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A card of the input-device picker: its title, its logo and what choosing it gives back.
	/// The title is its id.
	/// </summary>
	public class InputListDataElement : IMachMenuButtonDisplayable
	{
		readonly string m_title;
		public readonly Sprite logo;
		int m_payload;

		public InputListDataElement(string title, Sprite logo)
		{
			m_title = title;
			this.logo = logo;
		}

		public string GetId() { return m_title; }
		public string GetLabel() { return m_title; }
		public void SetPayload(int payload) { m_payload = payload; }
		public int GetPayload() { return m_payload; }
	}

	/// <summary>
	/// A row of the controller-mapping list: an action and what it is mapped to. The title is its
	/// id.
	/// </summary>
	public class BasicTitleSubTitleDataElement : IMachMenuButtonDisplayable
	{
		readonly string m_title;
		public readonly string subTitle;
		object m_payload;

		public BasicTitleSubTitleDataElement(string title, string sub_title)
		{
			m_title = title;
			subTitle = sub_title;
		}

		public string GetId() { return m_title; }
		public string GetLabel() { return m_title; }
		public void SetPayload<T>(T payload) { m_payload = payload; }
		public T GetPayload<T>() { return (T)m_payload; }
	}
}
