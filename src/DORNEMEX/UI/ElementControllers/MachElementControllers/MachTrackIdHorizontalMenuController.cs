/*
 * Keeps an index for the selected track and shows only that track's label. Initialize sets the
 * list and the animation system. Left and right step the index and wrap around the ends.
 */
using System.Collections;
using System.Collections.Generic;
using DORNEMEX.UI.Elements.MachElements;
using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.ElementControllers.MachElementControllers
{
	/// <summary>
	/// A row of tracks of which the selected one shows; left and right wrap around the row.
	/// </summary>
	public class MachTrackIdHorizontalMenuController : MonoBehaviour
	{
		[SerializeField]
		Text m_selected_label;

		[SerializeField]
		Animator m_animator;

		const string ANIM_TRANSITION_ON = "TransitionOn";
		const string ANIM_TRANSITION_OFF = "TransitionOff";

		List<MachBasicMenuDataElement> m_data_elements = new List<MachBasicMenuDataElement>();
		// After a race the menu comes on before its tracks are set.
		DORNEMEXAnimationSystem m_anim_system = new DORNEMEXAnimationSystem();
		int m_selected;

		public void Initialize(List<MachBasicMenuDataElement> data_elements, string selected_id, DORNEMEXAnimationSystem anim_system)
		{
			m_data_elements = data_elements;
			m_anim_system = anim_system;
			// An id that is not in the list gives -1, and the next line's indexing then throws, so
			// selected_id must match one of the entries.
			m_selected = m_data_elements.FindIndex(d => d.GetId() == selected_id);
			m_selected_label.text = m_data_elements[m_selected].GetLabel();
		}

		public IEnumerator SelectLeft() { return select(-1); }

		public IEnumerator SelectRight() { return select(1); }

		public T GetSelectedPayload<T>() { return m_data_elements[m_selected].GetPayload<T>(); }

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
			// Adding Count keeps the sum from going negative before the modulo: with 5 tracks,
			// left from 0 gives (0 - 1 + 5) % 5 = 4, and right from 4 gives 0. This needs at least
			// one track.
			m_selected = (m_selected + step + m_data_elements.Count) % m_data_elements.Count;
			m_selected_label.text = m_data_elements[m_selected].GetLabel();
			yield break;
		}
	}
}
