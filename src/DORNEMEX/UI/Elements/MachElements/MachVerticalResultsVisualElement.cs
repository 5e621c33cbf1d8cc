using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A results row as it is seen: position, car number, driver and points; its look (selected or
	/// not) on its animator, and the player's marker shown and hidden on its own animator.
	/// </summary>
	public class MachVerticalResultsVisualElement : MonoBehaviour
	{
		[SerializeField]
		Text m_position;

		[SerializeField]
		Image m_driver_number;

		[SerializeField]
		Text m_driver_name;

		[SerializeField]
		Text m_points;

		[SerializeField]
		Animator m_animator;

		[SerializeField]
		Animator m_player_animator;

		const string ANIM_SELECTED = "Selected";
		const string ANIM_UNSELECTED = "Unselected";
		const string ANIM_PLAYER = "PLAYER";
		const string ANIM_NOT_PLAYER = "Hidden";

		public void SetData(MachResultsDataElement data)
		{
			m_position.text = data.position;
			m_driver_number.sprite = data.driverNumberImg;
			m_driver_name.text = data.driverName;
			m_points.text = data.points;
			m_player_animator.Play(data.isPlayer ? ANIM_PLAYER : ANIM_NOT_PLAYER);
		}

		public void SetSelected(bool is_selected)
		{
			m_animator.Play(is_selected ? ANIM_SELECTED : ANIM_UNSELECTED);
		}
	}
}
