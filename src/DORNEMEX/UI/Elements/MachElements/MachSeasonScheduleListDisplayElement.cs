using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// A season schedule card as it is seen: the race, its date and track, its result, the track's
	/// logo, the chase marker on chase races, and its look (selected, not selected, disabled)
	/// played on its animator.
	/// </summary>
	public class MachSeasonScheduleListDisplayElement : MonoBehaviour
	{
		[SerializeField]
		Text m_race_label;

		[SerializeField]
		Text m_date;

		[SerializeField]
		Text m_track_name;

		[SerializeField]
		Text m_result;

		[SerializeField]
		Image m_track_logo;

		[SerializeField]
		GameObject m_chase_marker;

		[SerializeField]
		Animator m_animator;

		const string ANIM_SELECTED = "Selected";
		const string ANIM_UNSELECTED = "Unselected";
		const string ANIM_DISABLED = "Disabled";

		public void SetData(MachBasicListDataElement data)
		{
			m_race_label.text = data.label;
			m_date.text = data.date;
			m_track_name.text = data.trackName;
			m_result.text = data.purse;
			m_track_logo.sprite = data.logo;
			m_chase_marker.SetActive(data.isChase);
		}

		public void SetState(bool is_selected, bool is_selectable)
		{
			m_animator.Play(!is_selectable ? ANIM_DISABLED : is_selected ? ANIM_SELECTED : ANIM_UNSELECTED);
		}
	}
}
