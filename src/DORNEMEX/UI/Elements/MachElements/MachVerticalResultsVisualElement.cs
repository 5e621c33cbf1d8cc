using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A row of a results or standings list as it is seen: position, number, driver, the player's
	/// mark, points, and for the standings wins and playoff points; its look (selected or not) is
	/// played on its animator.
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
		Text m_player_mark;

		[SerializeField]
		Text m_points;

		[SerializeField]
		Text m_wins;

		[SerializeField]
		Text m_playoff_points;

		[SerializeField]
		Animator m_animator;

		public const string PLAYER_MARK = "YOU";

		public void SetData(MachResultsDataElement data)
		{
			m_position.text = data.position;
			m_driver_number.sprite = data.driverNumberImg;
			m_driver_name.text = data.driverName;
			m_player_mark.text = data.isPlayer ? PLAYER_MARK : "";
			m_points.text = data.points;
			m_wins.text = data.wins ?? "";
			m_playoff_points.text = data.playoffPoints ?? "";
		}

		public void SetSelected(bool is_selected)
		{
			m_animator.Play(is_selected ? "Selected" : "Unselected");
		}
	}
}
