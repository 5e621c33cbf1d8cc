using System.Collections;
using DORNEMEX.UI.Elements.MachElements;

namespace DORNEMEX.UI.ElementControllers.MachElementControllers
{
	/// <summary>
	/// The store's list: the products' rows, and the blank rows that fill the window, shown
	/// through a window of rows that up and down scroll. Up and down skip the rows that cannot be
	/// selected; with none past the selection in that direction it stays.
	/// </summary>
	public class MachStoreVerticalMenuController : MachWindowedVerticalMenuController<MachStoreMenuDataElement, Mach_DLCButton>
	{
		public T GetSelectedPayload<T>() { return m_data[m_selected].GetPayload<T>(); }

		public IEnumerator SelectUp() { return select_selectable(-1); }

		public IEnumerator SelectDown() { return select_selectable(1); }

		IEnumerator select_selectable(int step)
		{
			int idx = m_selected + step;
			while (idx >= 0 && idx < m_data.Count && !m_data[idx].IsSelectable())
			{
				idx += step;
			}
			return select(idx - m_selected);
		}

		protected override void show(Mach_DLCButton row, MachStoreMenuDataElement data, bool is_selected)
		{
			row.SetData(data);
			row.SetState(is_selected, data.IsEnabled());
		}
	}
}
