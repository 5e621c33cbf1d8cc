using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.Elements.MachElements;
using UnityEngine;

namespace DORNEMEX.UI.ElementControllers.MachElementControllers
{
	/// <summary>
	/// The incentive contracts on offer side by side, each card made from the card prefab: left
	/// and right move the selection, which stops at the ends. The cards have no transitions of
	/// their own, so the animation system goes unused.
	/// </summary>
	public class IncentiveContractSelectionHorizontalListController : MonoBehaviour
	{
		[SerializeField]
		IncentiveContractButton m_card_prefab;

		[SerializeField]
		Transform m_card_container;

		List<MachIncentiveListDataElement> m_data = new List<MachIncentiveListDataElement>();
		readonly List<IncentiveContractButton> m_cards = new List<IncentiveContractButton>();
		int m_selected;

		public void Initialize(List<MachIncentiveListDataElement> data, string selected_id, DORNEMEXAnimationSystem anim_system)
		{
			m_data = data;
			foreach (MachIncentiveListDataElement card_data in data)
			{
				IncentiveContractButton card = Instantiate(m_card_prefab, m_card_container);
				card.SetData(card_data);
				m_cards.Add(card);
			}
			m_selected = data.FindIndex(d => d.GetId() == selected_id);
			refresh();
		}

		public IEnumerator SelectLeft() { return select(-1); }

		public IEnumerator SelectRight() { return select(1); }

		public T GetSelectedPayload<T>() { return m_data[m_selected].GetPayload<T>(); }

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
