using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A short row of a side panel as it is seen: number, driver, the player's mark and the one
	/// figure of a results row.
	/// </summary>
	public class MachVerticalResultsVisualElement_Short : MonoBehaviour
	{
		[SerializeField]
		Image m_driver_number;

		[SerializeField]
		Text m_driver_name;

		[SerializeField]
		Text m_player_mark;

		[SerializeField]
		Text m_figure;

		public void SetData(IMachMenuButtonDisplayable data)
		{
			MachResultsDataElement row = data as MachResultsDataElement;
			m_driver_name.text = data.GetLabel();
			m_driver_number.sprite = row != null ? row.driverNumberImg : null;
			m_player_mark.text = row != null && row.isPlayer ? MachVerticalResultsVisualElement.PLAYER_MARK : "";
			m_figure.text = row != null ? row.points : "";
		}
	}
}
