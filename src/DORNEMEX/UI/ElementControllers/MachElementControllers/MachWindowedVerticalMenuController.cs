using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.Elements.MachElements;
using UnityEngine;

namespace DORNEMEX.UI.ElementControllers.MachElementControllers
{
	/// <summary>
	/// A long list shown through a few rows: the rows show the entries from the top of the window,
	/// and the window scrolls to keep the selection in view. Rows past the end of a shorter list
	/// are hidden.
	/// </summary>
	public abstract class MachWindowedVerticalMenuController<TData, TRow> : MonoBehaviour
		where TData : IMachMenuButtonDisplayable
		where TRow : Component
	{
		[SerializeField]
		protected int m_visible_list_size;

		[SerializeField]
		Animator m_animator;

		protected List<TData> m_data = new List<TData>();
		List<TRow> m_rows = new List<TRow>();
		DORNEMEXAnimationSystem m_anim_system;
		protected int m_selected;
		int m_top;

		public int GetVisibleListSize() { return m_visible_list_size; }

		public void Initialize(List<TData> data, List<TRow> rows, string selected_id, DORNEMEXAnimationSystem anim_system)
		{
			m_data = data;
			m_rows = rows;
			m_anim_system = anim_system;
			m_top = 0;
			select_index(m_data.FindIndex(d => d.GetId() == selected_id));
		}

		public IEnumerator TransitionOn()
		{
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_animator, "TransitionOn"));
		}

		public IEnumerator TransitionOff()
		{
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_animator, "TransitionOff"));
		}

		/// <summary>
		/// How a row shows its entry.
		/// </summary>
		protected abstract void show(TRow row, TData data, bool is_selected);

		/// <summary>
		/// Moves the selection; at either end of the list it stays.
		/// </summary>
		protected IEnumerator select(int step)
		{
			int idx = m_selected + step;
			if (idx >= 0 && idx < m_data.Count)
			{
				select_index(idx);
			}
			yield break;
		}

		protected void refresh()
		{
			for (int i = 0; i < m_rows.Count; ++i)
			{
				bool has_entry = m_top + i < m_data.Count;
				m_rows[i].gameObject.SetActive(has_entry);
				if (has_entry)
				{
					show(m_rows[i], m_data[m_top + i], m_top + i == m_selected);
				}
			}
		}

		/// <summary>
		/// An index of -1 (no such id) selects nothing.
		/// </summary>
		void select_index(int idx)
		{
			m_selected = idx;
			if (m_selected >= 0 && m_selected < m_top)
			{
				m_top = m_selected;
			}
			else if (m_selected >= m_top + m_rows.Count)
			{
				m_top = m_selected - m_rows.Count + 1;
			}
			refresh();
		}
	}
}
