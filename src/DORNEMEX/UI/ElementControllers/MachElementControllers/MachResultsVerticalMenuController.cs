using System.Collections;
using DORNEMEX.UI.Elements.MachElements;

namespace DORNEMEX.UI.ElementControllers.MachElementControllers
{
	/// <summary>
	/// A results or standings list: the drivers' rows shown through a window of rows that up and
	/// down scroll, with the selection kept in view.
	/// </summary>
	public class MachResultsVerticalMenuController : MachWindowedVerticalMenuController<MachResultsDataElement, MachVerticalResultsVisualElement>
	{
		/// <summary>
		/// For a screen that sizes the window to its list; set before Initialize.
		/// </summary>
		public void SetVisibleListSize(int size) { m_visible_list_size = size; }

		public IEnumerator ShiftWindowUp() { return select(-1); }

		public IEnumerator ShiftWindowDown() { return select(1); }

		protected override void show(MachVerticalResultsVisualElement row, MachResultsDataElement data, bool is_selected)
		{
			row.SetData(data);
			row.SetSelected(is_selected);
		}
	}
}
