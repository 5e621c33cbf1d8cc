using System.Collections.Generic;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// An item of the paint kit: its name, the values it can take with the one it has, and how
	/// accept picks it (a colour swatch, or a decal from the decal sets). It shows as
	/// "name: value"; the name is its id.
	/// </summary>
	public class MachPaintKitDataElement : IMachMenuButtonDisplayable
	{
		readonly string m_id;
		readonly List<MachVListBasicControlNode> m_values;
		int m_selected_idx;
		public readonly bool hasColorSwatch;
		public readonly bool hasSpriteSelector;
		public bool isVisible = true;

		/// <summary>
		/// Each value's payload is the int it stands for.
		/// </summary>
		public MachPaintKitDataElement(string id, List<MachVListBasicControlNode> values, int payload, bool has_color_swatch, bool has_sprite_selector)
		{
			m_id = id;
			m_values = values;
			hasColorSwatch = has_color_swatch;
			hasSpriteSelector = has_sprite_selector;
			SetPayload(payload);
		}

		public string GetId() { return m_id; }
		public string GetLabel() { return m_id + ": " + m_values[m_selected_idx].label; }

		public int GetPayload() { return (int)m_values[m_selected_idx].payload; }

		/// <summary>
		/// A payload it does not have leaves the value as it was.
		/// </summary>
		public void SetPayload(int payload)
		{
			int idx = m_values.FindIndex(v => (int)v.payload == payload);
			if (idx >= 0)
			{
				m_selected_idx = idx;
			}
		}

		/// <summary>
		/// Steps to the next or previous value; at either end it stays.
		/// </summary>
		public void Step(int step)
		{
			int idx = m_selected_idx + step;
			if (idx >= 0 && idx < m_values.Count)
			{
				m_selected_idx = idx;
			}
		}
	}
}
