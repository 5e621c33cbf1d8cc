using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.Elements.MachElements;
using UnityEngine;

namespace DORNEMEX.UI.ElementControllers.MachElementControllers
{
	/// <summary>
	/// A results list shown through a few rows: the rows show the entries from the top of the
	/// window, which starts with the selected entry in view and shifts a row at a time, stopping
	/// at either end. The selection stays where it was set.
	/// </summary>
	public class MachResultsVerticalMenuController : MonoBehaviour
	{
		[SerializeField]
		int m_visible_list_size;

		List<MachResultsDataElement> m_data = new List<MachResultsDataElement>();
		List<MachVerticalResultsVisualElement> m_rows = new List<MachVerticalResultsVisualElement>();
		int m_selected;
		int m_top;

		public int GetVisibleListSize() { return m_visible_list_size; }

		public void Initialize(List<MachResultsDataElement> data, List<MachVerticalResultsVisualElement> rows, string selected_id, DORNEMEXAnimationSystem anim_system)
		{
			m_data = data;
			m_rows = rows;
			m_selected = m_data.FindIndex(d => d.GetId() == selected_id);
			m_top = System.Math.Max(0, m_selected - m_rows.Count + 1);
			refresh();
		}

		public IEnumerator ShiftWindowUp() { return shift(-1); }

		public IEnumerator ShiftWindowDown() { return shift(1); }

		IEnumerator shift(int step)
		{
			int top = m_top + step;
			if (top >= 0 && top + m_rows.Count <= m_data.Count)
			{
				m_top = top;
				refresh();
			}
			yield break;
		}

		void refresh()
		{
			for (int i = 0; i < m_rows.Count; ++i)
			{
				int idx = m_top + i;
				m_rows[i].gameObject.SetActive(idx < m_data.Count);
				if (idx < m_data.Count)
				{
					m_rows[i].SetData(m_data[idx]);
					m_rows[i].SetSelected(idx == m_selected);
				}
			}
		}
	}
}
