using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A card of the playoff grid as it is seen: its round, its drivers a line each, and its look
	/// (selected or not) played on its animator.
	/// </summary>
	public class MachPlayoffCardVisualElement : MonoBehaviour
	{
		[SerializeField]
		Text m_title;

		[SerializeField]
		Text m_drivers;

		[SerializeField]
		Animator m_animator;

		public void SetData(MachPlayoffListDataElement data)
		{
			m_title.text = data.title;
			m_drivers.text = string.Join("\n", data.drivers);
		}

		public void SetSelected(bool is_selected)
		{
			m_animator.Play(is_selected ? "Selected" : "Unselected");
		}
	}
}
