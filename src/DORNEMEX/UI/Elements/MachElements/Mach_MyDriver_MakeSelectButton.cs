using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A make's card as it is seen: the make's name and logo, and its look (selected or not)
	/// played on its animator.
	/// </summary>
	public class Mach_MyDriver_MakeSelectButton : MonoBehaviour
	{
		[SerializeField]
		Text m_make_name;

		[SerializeField]
		Image m_logo;

		[SerializeField]
		Animator m_animator;

		const string ANIM_SELECTED = "Selected";
		const string ANIM_UNSELECTED = "Unselected";

		public void SetData(MachBasicListDataElement data)
		{
			m_make_name.text = data.label;
			m_logo.sprite = data.logo;
		}

		public void SetState(bool is_selected)
		{
			m_animator.Play(is_selected ? ANIM_SELECTED : ANIM_UNSELECTED);
		}
	}
}
