using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.Elements.MachElements;
using UnityEngine;

namespace DORNEMEX.UI.ElementControllers.MachElementControllers
{
	/// <summary>
	/// The controller-mapping list: a long list of actions shown through a few rows.
	/// </summary>
	public class ControllerMappingVerticalMenuController : MachWindowedVerticalMenuController<BasicTitleSubTitleDataElement, ControllerMappingButton>
	{
		/// <summary>
		/// Replaces the entry with that id; an id the list does not hold changes nothing.
		/// </summary>
		public void UpdateDataElement(string id, BasicTitleSubTitleDataElement element)
		{
			int idx = m_data.FindIndex(d => d.GetId() == id);
			if (idx >= 0)
			{
				m_data[idx] = element;
				refresh();
			}
		}

		public T GetSelectedPayload<T>() { return m_data[m_selected].GetPayload<T>(); }

		public IEnumerator SelectUp() { return select(-1); }

		public IEnumerator SelectDown() { return select(1); }

		protected override void show(ControllerMappingButton row, BasicTitleSubTitleDataElement data, bool is_selected)
		{
			row.SetData(data);
			row.SetSelected(is_selected);
		}
	}
}
