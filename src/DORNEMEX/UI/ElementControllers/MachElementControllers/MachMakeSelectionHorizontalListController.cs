using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.Elements.MachElements;
using UnityEngine;

namespace DORNEMEX.UI.ElementControllers.MachElementControllers
{
	/// <summary>
	/// The makes side by side: the cards under the container show the entries in order, and left
	/// and right move the selection, stopping at the first and last.
	/// </summary>
	public class MachMakeSelectionHorizontalListController : MonoBehaviour
	{
		[SerializeField]
		Transform m_card_container;

		[SerializeField]
		Animator m_animator;

		const string ANIM_TRANSITION_ON = "TransitionOn";
		const string ANIM_TRANSITION_OFF = "TransitionOff";

		List<MachBasicListDataElement> m_data = new List<MachBasicListDataElement>();
		Mach_MyDriver_MakeSelectButton[] m_cards = new Mach_MyDriver_MakeSelectButton[0];
		DORNEMEXAnimationSystem m_anim_system;
		int m_selected;

		/// <summary>
		/// The cards are the ones the screen has put under the container by now.
		/// </summary>
		public void Initialize(List<MachBasicListDataElement> data, string selected_id, DORNEMEXAnimationSystem anim_system)
		{
			m_data = data;
			m_anim_system = anim_system;
			m_cards = m_card_container.GetComponentsInChildren<Mach_MyDriver_MakeSelectButton>(true);
			m_selected = m_data.FindIndex(d => d.GetId() == selected_id);
			refresh();
		}

		public IEnumerator SelectLeft() { return select(-1); }

		public IEnumerator SelectRight() { return select(1); }

		public T GetSelectedPayload<T>() { return m_data[m_selected].GetPayload<T>(); }

		public IEnumerator TransitionOn()
		{
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_animator, ANIM_TRANSITION_ON));
		}

		public IEnumerator TransitionOff()
		{
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_animator, ANIM_TRANSITION_OFF));
		}

		IEnumerator select(int step)
		{
			int idx = m_selected + step;
			if (idx >= 0 && idx < m_data.Count)
			{
				m_selected = idx;
				refresh();
			}
			yield break;
		}

		void refresh()
		{
			for (int i = 0; i < m_cards.Length && i < m_data.Count; ++i)
			{
				m_cards[i].SetData(m_data[i]);
				m_cards[i].SetState(i == m_selected);
			}
		}
	}
}
