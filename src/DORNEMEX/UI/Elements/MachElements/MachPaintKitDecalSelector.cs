using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// The decals of a paint kit item as they are seen: the item, the decal set on show and its
	/// decals, the one on the car in brackets; selected on its animator while a decal is picked.
	/// </summary>
	public class MachPaintKitDecalSelector : MonoBehaviour
	{
		[SerializeField]
		Text m_item_name;

		[SerializeField]
		Text m_set_name;

		[SerializeField]
		Text m_decals;

		[SerializeField]
		Animator m_animator;

		const string ANIM_SELECTED = "Selected";
		const string ANIM_UNSELECTED = "Unselected";

		/// <summary>
		/// The set counts from 1; a decal index of -1 brackets none of the set's decals.
		/// </summary>
		public void Show(string item_name, string set_name, int set, int set_count, string[] decals, int decal_idx, bool is_picking)
		{
			gameObject.SetActive(true);
			m_item_name.text = item_name;
			m_set_name.text = "DECAL SET: " + set_name + " (" + set + " of " + set_count + ")";
			string[] shown = (string[])decals.Clone();
			if (decal_idx >= 0)
			{
				shown[decal_idx] = "[" + shown[decal_idx] + "]";
			}
			m_decals.text = string.Join(" | ", shown);
			m_animator.Play(is_picking ? ANIM_SELECTED : ANIM_UNSELECTED);
		}

		public void Hide() { gameObject.SetActive(false); }
	}
}
