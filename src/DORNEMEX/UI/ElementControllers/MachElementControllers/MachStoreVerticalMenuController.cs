using System.Collections;
using DORNEMEX.UI.Elements.MachElements;

namespace DORNEMEX.UI.ElementControllers.MachElementControllers
{
	/// <summary>
	/// The store's list: the products' rows, and the blank rows that fill the window, shown
	/// through a window of rows that up and down scroll. Every row can hold the selection.
	/// </summary>
	public class MachStoreVerticalMenuController : MachWindowedVerticalMenuController<MachStoreMenuDataElement, Mach_DLCButton>
	{
		public T GetSelectedPayload<T>() { return m_data[m_selected].GetPayload<T>(); }

		public IEnumerator SelectUp() { return select(-1); }

		public IEnumerator SelectDown() { return select(1); }

		protected override void show(Mach_DLCButton row, MachStoreMenuDataElement data, bool is_selected)
		{
			row.SetData(data);
			row.SetState(is_selected, data.IsEnabled());
		}
	}
}
