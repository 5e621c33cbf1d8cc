using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.Elements.MachElements;
using UnityEngine;

namespace DORNEMEX.UI.ElementControllers.MachElementControllers
{
	/// <summary>
	/// A vertical menu: the entries pair in order with the buttons under the container, and the
	/// selection moves up and down over the entries that can be chosen.
	/// </summary>
	public class MachBasicVerticalMenuController : MonoBehaviour
	{
		[SerializeField]
		Transform m_button_container;

		[SerializeField]
		Animator m_animator;

		const string ANIM_TRANSITION_ON = "TransitionOn";
		const string ANIM_TRANSITION_OFF = "TransitionOff";

		List<MachBasicMenuDataElement> m_data_elements = new List<MachBasicMenuDataElement>();
		MachVerticalMenuButtonVisualElement[] m_buttons = new MachVerticalMenuButtonVisualElement[0];
		DORNEMEXAnimationSystem m_anim_system;
		int m_selected;

		public void Initialize(List<MachBasicMenuDataElement> data_elements, string selected_id, DORNEMEXAnimationSystem anim_system)
		{
			m_data_elements = data_elements;
			m_anim_system = anim_system;
			m_buttons = m_button_container.GetComponentsInChildren<MachVerticalMenuButtonVisualElement>(true);
			for (int i = 0; i < m_data_elements.Count; ++i)
			{
				m_buttons[i].SetData(m_data_elements[i]);
			}
			m_selected = m_data_elements.FindIndex(d => d.GetId() == selected_id);
			refresh();
		}

		public IEnumerator SelectUp() { return select(-1); }

		public IEnumerator SelectDown() { return select(1); }

		public T GetSelectedPayload<T>() { return m_data_elements[m_selected].GetPayload<T>(); }

		public IEnumerator TransitionOn()
		{
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_animator, ANIM_TRANSITION_ON));
		}

		public IEnumerator TransitionOff()
		{
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_animator, ANIM_TRANSITION_OFF));
		}

		/// <summary>
		/// Moves to the next entry that can be chosen; at the end of the list the selection stays.
		/// </summary>
		IEnumerator select(int step)
		{
			for (int i = m_selected + step; i >= 0 && i < m_data_elements.Count; i += step)
			{
				if (m_data_elements[i].IsSelectable())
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
			for (int i = 0; i < m_data_elements.Count; ++i)
			{
				m_buttons[i].SetState(i == m_selected, m_data_elements[i].IsEnabled());
			}
		}
	}
}
