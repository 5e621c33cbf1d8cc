using UnityEngine;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A card of a horizontal list: its label, a line under it (the purse, or a race's result),
	/// a track name and a date, a logo, whether it belongs to the chase, and what choosing it
	/// gives back. Its label, track name and date together are its id.
	/// </summary>
	public class MachBasicListDataElement : IMachMenuButtonDisplayable
	{
		public readonly string label;
		public readonly string purse;
		public readonly string trackName;
		public readonly string date;
		public readonly Sprite logo;
		public readonly bool isChase;
		public bool isSelectable = true;
		object m_payload;

		public MachBasicListDataElement(string label, string purse, string track_name, string date, Sprite logo, bool is_chase)
		{
			this.label = label;
			this.purse = purse;
			trackName = track_name;
			this.date = date;
			this.logo = logo;
			isChase = is_chase;
		}

		/// <summary>
		/// A card that is not in the chase.
		/// </summary>
		public MachBasicListDataElement(string label, string purse, string track_name, string date, Sprite logo)
			: this(label, purse, track_name, date, logo, false)
		{
		}

		public string GetId() { return label + "|" + trackName + "|" + date; }
		public string GetLabel() { return label; }

		public void SetPayload<T>(T payload) { m_payload = payload; }
		public T GetPayload<T>() { return (T)m_payload; }
	}
}
