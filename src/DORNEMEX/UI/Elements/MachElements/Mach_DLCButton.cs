using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A row of the store's list as it is seen: the product's name and picture, a mark when the
	/// player owns it, and its look (selected, not selected, disabled) on its animator.
	/// </summary>
	public class Mach_DLCButton : MonoBehaviour
	{
		[SerializeField]
		Text m_title;

		[SerializeField]
		Image m_image;

		[SerializeField]
		Text m_purchased;

		[SerializeField]
		Animator m_animator;

		public const string PURCHASED_MARK = "PURCHASED";

		public void SetData(MachStoreMenuDataElement data)
		{
			m_title.text = data.GetLabel();
			m_image.sprite = data.image;
			m_purchased.text = data.purchased ? PURCHASED_MARK : "";
		}

		/// <summary>
		/// A blank row can still hold the selection; it shows as selected then.
		/// </summary>
		public void SetState(bool is_selected, bool is_enabled)
		{
			m_animator.Play(is_selected ? "Selected" : is_enabled ? "Unselected" : "Disabled");
		}
	}
}
