/*
 * Builds one card per playoff entry from the prefab and keeps an index for the selected card.
 * Initialize destroys the cards from any earlier call before making new ones. Left and right step
 * the index by one, and refresh marks only the card at that index as selected.
 */
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.Elements.MachElements;
using UnityEngine;

namespace DORNEMEX.UI.ElementControllers.MachElementControllers
{
	/// <summary>
	/// The playoff grid's cards side by side, each made from the card prefab: left and right move
	/// the selection, which stops at the ends. A new Initialize replaces the cards.
	/// </summary>
	public class MachPlayoffHorizontalListController : MonoBehaviour
	{
		[SerializeField]
		MachPlayoffCardVisualElement m_card_prefab;

		[SerializeField]
		Transform m_card_container;

		[SerializeField]
		Animator m_animator;

		readonly List<MachPlayoffCardVisualElement> m_cards = new List<MachPlayoffCardVisualElement>();
		DORNEMEXAnimationSystem m_anim_system;
		int m_selected;

		public void Initialize(List<MachPlayoffListDataElement> data_elements, string selected_id, DORNEMEXAnimationSystem anim_system)
		{
			m_anim_system = anim_system;
			foreach (MachPlayoffCardVisualElement card in m_cards)
			{
				// Destroy takes effect at the end of the frame, so the old cards stay under the
				// container until then; Clear drops them from the list at once.
				Destroy(card.gameObject);
			}
			m_cards.Clear();
			foreach (MachPlayoffListDataElement data in data_elements)
			{
				MachPlayoffCardVisualElement card = Instantiate(m_card_prefab, m_card_container);
				card.SetData(data);
				m_cards.Add(card);
			}
			// An id that is not in the list gives -1, so no card shows as selected; a right move
			// from there selects the first card, and a left move does nothing.
			m_selected = data_elements.FindIndex(d => d.GetId() == selected_id);
			refresh();
		}

		public IEnumerator SelectLeft() { return select(-1); }

		public IEnumerator SelectRight() { return select(1); }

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
			if (idx >= 0 && idx < m_cards.Count)
			{
				m_selected = idx;
				refresh();
			}
			yield break;
		}

		void refresh()
		{
			for (int i = 0; i < m_cards.Count; ++i)
			{
				m_cards[i].SetSelected(i == m_selected);
			}
		}
	}
}
