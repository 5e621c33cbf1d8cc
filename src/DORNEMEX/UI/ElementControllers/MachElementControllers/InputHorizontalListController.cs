using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.Elements.MachElements;
using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.ElementControllers.MachElementControllers
{
	/// <summary>
	/// A row of cards under a title: left and right move the selection, which stops at the ends.
	/// Each card shows its title, with its look (selected or not) on its animator.
	/// </summary>
	public class InputHorizontalListController : MonoBehaviour
	{
		[SerializeField]
		Text m_title;

		[SerializeField]
		Transform m_card_container;

		[SerializeField]
		Animator m_animator;

		List<InputListDataElement> m_cards = new List<InputListDataElement>();
		readonly List<GameObject> m_card_objects = new List<GameObject>();
		DORNEMEXAnimationSystem m_anim_system;
		int m_selected;

		public void Initialize(List<InputListDataElement> cards, string selected_id, DORNEMEXAnimationSystem anim_system)
		{
			m_cards = cards;
			m_anim_system = anim_system;
			foreach (InputListDataElement card in cards)
			{
				m_card_objects.Add(make_card(card));
			}
			m_selected = m_cards.FindIndex(c => c.GetId() == selected_id);
			refresh();
		}

		public void SetTitle(string title) { m_title.text = title; }

		public IEnumerator SelectLeft() { return select(-1); }

		public IEnumerator SelectRight() { return select(1); }

		public T GetSelectedPayload<T>() { return (T)(object)m_cards[m_selected].GetPayload(); }

		public IEnumerator TransitionOn()
		{
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_animator, "TransitionOn"));
		}

		public IEnumerator TransitionOff()
		{
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_animator, "TransitionOff"));
		}

		/// <summary>
		/// A card's object under the container: its logo, its title and its animator.
		/// </summary>
		protected virtual GameObject make_card(InputListDataElement card)
		{
			var go = new GameObject(card.GetId());
			go.transform.SetParent(m_card_container);
			go.AddComponent<Image>().sprite = card.logo;
			go.AddComponent<Text>().text = card.GetLabel();
			go.AddComponent<Animator>();
			return go;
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
			for (int i = 0; i < m_card_objects.Count; ++i)
			{
				m_card_objects[i].GetComponent<Animator>().Play(i == m_selected ? "Selected" : "Unselected");
			}
		}
	}
}
