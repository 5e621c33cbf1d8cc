using UnityEngine;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A card of a rolling season: the track's logo, the player's points and place there, and
	/// the points it adds to the total as its payload. Made empty, it stands for a slot with no
	/// race yet and adds nothing.
	/// </summary>
	public class RollingSeasonDataElement
	{
		public readonly Sprite logo;
		public readonly int points;
		public readonly int place;
		public readonly bool isEmpty;
		int m_payload;

		public RollingSeasonDataElement()
		{
			isEmpty = true;
		}

		public RollingSeasonDataElement(Sprite logo, int points, int place)
		{
			this.logo = logo;
			this.points = points;
			this.place = place;
		}

		public void SetPayload(int payload) { m_payload = payload; }

		public void SetPayload<T>(T payload) { m_payload = System.Convert.ToInt32(payload); }
		public int GetPayload() { return m_payload; }
	}
}
