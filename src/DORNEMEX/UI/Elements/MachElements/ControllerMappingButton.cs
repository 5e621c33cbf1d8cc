using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A row of the controller-mapping list as it is seen: the action, its mapping, and its look
	/// (selected or not) on its animator.
	/// </summary>
	public class ControllerMappingButton : MonoBehaviour
	{
		[SerializeField]
		Text m_title;

		[SerializeField]
		Text m_sub_title;

		[SerializeField]
		Animator m_animator;

		public void SetData(BasicTitleSubTitleDataElement data)
		{
			m_title.text = data.GetLabel();
			m_sub_title.text = data.subTitle;
		}

		public void SetSelected(bool is_selected)
		{
			m_animator.Play(is_selected ? "Selected" : "Unselected");
		}
	}

	/// <summary>
	/// A one-row selector with arrows either side: the arrow at an end of the list is hidden.
	/// </summary>
	public class MachVerticalList_Wrapper : MonoBehaviour
	{
		[SerializeField]
		Text m_label;

		[SerializeField]
		GameObject m_left_arrow;

		[SerializeField]
		GameObject m_right_arrow;

		[SerializeField]
		Animator m_animator;

		DORNEMEXAnimationSystem m_anim_system;

		public void InitVisuals(bool at_start, bool at_end, DORNEMEXAnimationSystem anim_system)
		{
			m_anim_system = anim_system;
			set_arrows(at_start, at_end);
		}

		public void SetData(MachVListSubDataElement data)
		{
			m_label.text = data.GetLabel() + ": " + data.GetSelectedNode().label;
		}

		public void OnSelected()
		{
			m_animator.Play("Selected");
		}

		public IEnumerator Increment(bool at_end)
		{
			set_arrows(false, at_end);
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_animator, "Increment"));
		}

		public IEnumerator Decrement(bool at_start)
		{
			set_arrows(at_start, false);
			yield return m_anim_system.PlayTransition(new DORNEMEXAnimator(m_animator, "Decrement"));
		}

		void set_arrows(bool at_start, bool at_end)
		{
			m_left_arrow.SetActive(!at_start);
			m_right_arrow.SetActive(!at_end);
		}
	}
}
