using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// The colour swatch of a paint kit item as it is seen: the item, its colour and its shade,
	/// the one being picked played as selected on its animator.
	/// </summary>
	public class MachPaintKitColorSwatch : MonoBehaviour
	{
		[SerializeField]
		Text m_item_name;

		[SerializeField]
		Text m_color;

		[SerializeField]
		Animator m_color_animator;

		[SerializeField]
		Text m_shade;

		[SerializeField]
		Animator m_shade_animator;

		const string ANIM_SELECTED = "Selected";
		const string ANIM_UNSELECTED = "Unselected";

		/// <summary>
		/// The shade counts from 1, dark to light.
		/// </summary>
		public void Show(string item_name, string color_name, int shade, int shade_count, bool is_picking_shade)
		{
			gameObject.SetActive(true);
			m_item_name.text = item_name;
			m_color.text = "COLOR: " + color_name;
			m_shade.text = "SHADE: " + shade + " of " + shade_count;
			m_color_animator.Play(is_picking_shade ? ANIM_UNSELECTED : ANIM_SELECTED);
			m_shade_animator.Play(is_picking_shade ? ANIM_SELECTED : ANIM_UNSELECTED);
		}

		public void Hide() { gameObject.SetActive(false); }
	}
}
