using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A menu button as it is seen: its label, and its look (selected, not selected, disabled)
	/// played on its animator.
	/// </summary>
	public class MachVerticalMenuButtonVisualElement : MonoBehaviour
	{
		[SerializeField]
		Text m_label;

		[SerializeField]
		Animator m_animator;

		const string ANIM_SELECTED = "Selected";
		const string ANIM_UNSELECTED = "Unselected";
		const string ANIM_DISABLED = "Disabled";

		public void SetData(IMachMenuButtonDisplayable data)
		{
			m_label.text = data.GetLabel();
		}

		public void SetState(bool is_selected, bool is_enabled)
		{
			m_animator.Play(!is_enabled ? ANIM_DISABLED : is_selected ? ANIM_SELECTED : ANIM_UNSELECTED);
		}
	}
}
