using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.Elements.MachElements;

namespace DORNEMEX.UI.ElementControllers.MachElementControllers
{
	/// <summary>
	/// The paint kit's items through a window of rows: up and down move over the items that are
	/// visible, left and right change the selected one's value. A hidden item keeps its value.
	/// </summary>
	public class MachPaintKitVerticalListController : MachWindowedVerticalMenuController<MachPaintKitDataElement, MachVerticalMenuButtonVisualElement>
	{
		List<MachPaintKitDataElement> m_items = new List<MachPaintKitDataElement>();
		List<MachVerticalMenuButtonVisualElement> m_item_rows = new List<MachVerticalMenuButtonVisualElement>();
		DORNEMEXAnimationSystem m_list_anim_system;

		public void SetItems(List<MachPaintKitDataElement> items, List<MachVerticalMenuButtonVisualElement> rows, string selected_id, DORNEMEXAnimationSystem anim_system)
		{
			m_items = items;
			m_item_rows = rows;
			m_list_anim_system = anim_system;
			Initialize(m_items.FindAll(i => i.isVisible), m_item_rows, selected_id, m_list_anim_system);
		}

		public IEnumerator SelectUp() { return select(-1); }

		public IEnumerator SelectDown() { return select(1); }

		public IEnumerator SelectLeft() { return step_value(-1); }

		public IEnumerator SelectRight() { return step_value(1); }

		public MachPaintKitDataElement GetSelected() { return m_data[m_selected]; }

		public MachPaintKitDataElement GetById(string id) { return m_items.Find(i => i.GetId() == id); }

		public List<MachPaintKitDataElement> GetItems() { return m_items; }

		/// <summary>
		/// The selection stays on its item, which must stay visible.
		/// </summary>
		public void SetIsVisibleById(string id, bool visible)
		{
			GetById(id).isVisible = visible;
			Initialize(m_items.FindAll(i => i.isVisible), m_item_rows, GetSelected().GetId(), m_list_anim_system);
		}

		/// <summary>
		/// Shows the items' values again after they were set from outside.
		/// </summary>
		public void Refresh() { refresh(); }

		protected override void show(MachVerticalMenuButtonVisualElement row, MachPaintKitDataElement data, bool is_selected)
		{
			row.SetData(data);
			row.SetState(is_selected, true);
		}

		IEnumerator step_value(int step)
		{
			GetSelected().Step(step);
			refresh();
			yield break;
		}
	}
}
