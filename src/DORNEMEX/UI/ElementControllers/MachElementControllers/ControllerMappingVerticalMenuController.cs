using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.Elements.MachElements;
using UnityEngine;

namespace DORNEMEX.UI.ElementControllers.MachElementControllers
{
	/// <summary>
	/// A long list shown through a few rows: the rows show the entries from the top of the window,
	/// and the window scrolls to keep the selection in view.
	/// </summary>
	public class ControllerMappingVerticalMenuController : MonoBehaviour
	{
		[SerializeField]
		int m_visible_list_size;

		[SerializeField]
		Animator m_animator;

		List<BasicTitleSubTitleDataElement> m_data = new List<BasicTitleSubTitleDataElement>();
		List<ControllerMappingButton> m_buttons = new List<ControllerMappingButton>();
		DORNEMEXAnimationSystem m_anim_system;
		int m_selected;
		int m_top;

		public int GetVisibleListSize() { return m_visible_list_size; }

		public void Initialize(List<BasicTitleSubTitleDataElement> data, List<ControllerMappingButton> buttons, string selected_id, DORNEMEXAnimationSystem anim_system)
		{
			m_data = data;
			m_buttons = buttons;
			m_anim_system = anim_system;
			m_selected = m_data.FindIndex(d => d.GetId() == selected_id);
			refresh();
		}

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

		public IEnumerator TransitionOn()
		{
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_animator, "TransitionOn"));
		}

		public IEnumerator TransitionOff()
		{
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_animator, "TransitionOff"));
		}

		IEnumerator select(int step)
		{
			int idx = m_selected + step;
			if (idx >= 0 && idx < m_data.Count)
			{
				m_selected = idx;
				if (m_selected < m_top)
				{
					m_top = m_selected;
				}
				else if (m_selected >= m_top + m_buttons.Count)
				{
					m_top = m_selected - m_buttons.Count + 1;
				}
				refresh();
			}
			yield break;
		}

		void refresh()
		{
			for (int i = 0; i < m_buttons.Count; ++i)
			{
				m_buttons[i].SetData(m_data[m_top + i]);
				m_buttons[i].SetSelected(m_top + i == m_selected);
			}
		}
	}
}
