using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.Elements.MachElements;
using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.ElementControllers.MachElementControllers
{
	/// <summary>
	/// A season's schedule under a title: the cards under the container show the entries from the
	/// left of the window, which scrolls to keep the selection in view. Left and right move over
	/// the entries that can be chosen and stop at the first and last of them.
	/// </summary>
	public class MachSeasonScheduleHorizontalListController : MonoBehaviour
	{
		[SerializeField]
		Text m_title;

		[SerializeField]
		Transform m_card_container;

		[SerializeField]
		int m_visible_list_size;

		[SerializeField]
		Animator m_animator;

		const string ANIM_TRANSITION_ON = "TransitionOn";
		const string ANIM_TRANSITION_OFF = "TransitionOff";

		List<MachBasicListDataElement> m_data = new List<MachBasicListDataElement>();
		MachSeasonScheduleListDisplayElement[] m_cards = new MachSeasonScheduleListDisplayElement[0];
		DORNEMEXAnimationSystem m_anim_system;
		int m_selected;
		int m_top;
		int m_first_selectable;
		int m_last_selectable;

		public int GetVisibleListSize() { return m_visible_list_size; }

		/// <summary>
		/// The list is kept, not copied: entries the caller adds later count once the edges are
		/// updated.
		/// </summary>
		public void Initialize(List<MachBasicListDataElement> data, string selected_id, DORNEMEXAnimationSystem anim_system)
		{
			m_data = data;
			m_anim_system = anim_system;
			m_cards = m_card_container.GetComponentsInChildren<MachSeasonScheduleListDisplayElement>(true);
			m_selected = find(selected_id);
			UpdateControllerSelectableEdges();
		}

		public void SetTitle(string title) { m_title.text = title; }

		public IEnumerator SelectLeft() { return select(-1); }

		public IEnumerator SelectRight() { return select(1); }

		public IEnumerator SetSelectedById(string id)
		{
			m_selected = find(id);
			refresh();
			yield break;
		}

		public T GetSelectedPayload<T>() { return m_data[m_selected].GetPayload<T>(); }

		public void SetIsSelectableById(string id, bool selectable)
		{
			m_data[find(id)].isSelectable = selectable;
			UpdateControllerSelectableEdges();
		}

		public void UpdateDataElement(string id, MachBasicListDataElement element)
		{
			m_data[find(id)] = element;
			refresh();
		}

		/// <summary>
		/// Finds again the first and last entries that can be chosen.
		/// </summary>
		public void UpdateControllerSelectableEdges()
		{
			m_first_selectable = m_data.FindIndex(d => d.isSelectable);
			m_last_selectable = m_data.FindLastIndex(d => d.isSelectable);
			refresh();
		}

		public IEnumerator TransitionOn()
		{
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_animator, ANIM_TRANSITION_ON));
		}

		public IEnumerator TransitionOff()
		{
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_animator, ANIM_TRANSITION_OFF));
		}

		int find(string id)
		{
			int idx = m_data.FindIndex(d => d.GetId() == id);
			if (idx < 0)
			{
				throw new KeyNotFoundException("The schedule has no card " + id);
			}
			return idx;
		}

		IEnumerator select(int step)
		{
			for (int i = m_selected + step; i >= m_first_selectable && i <= m_last_selectable; i += step)
			{
				if (m_data[i].isSelectable)
				{
					m_selected = i;
					refresh();
					break;
				}
			}
			yield break;
		}

		void refresh()
		{
			if (m_selected < m_top)
			{
				m_top = m_selected;
			}
			else if (m_selected >= m_top + m_cards.Length)
			{
				m_top = m_selected - m_cards.Length + 1;
			}
			for (int i = 0; i < m_cards.Length; ++i)
			{
				int idx = m_top + i;
				m_cards[i].gameObject.SetActive(idx < m_data.Count);
				if (idx < m_data.Count)
				{
					m_cards[i].SetData(m_data[idx]);
					m_cards[i].SetState(idx == m_selected, m_data[idx].isSelectable);
				}
			}
		}
	}
}
