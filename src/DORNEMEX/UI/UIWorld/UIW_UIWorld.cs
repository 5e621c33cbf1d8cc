using System.Collections;
using UnityEngine;

namespace DORNEMEX.UI.UIWorld
{
	/// <summary>
	/// The parts of the UI scene that stay over every screen, such as the player's profile bar.
	/// </summary>
	public class UIW_UIWorld : MonoBehaviour
	{
		[SerializeField]
		GameObject m_profile_bar;

		// The profile's speed points, and the arrow the intro points them out with.
		[SerializeField]
		CanvasGroup m_profile_speed_points_group;

		[SerializeField]
		GameObject m_profile_speed_points_arrow;

		const float SPEED_POINTS_FADE_TIME = 0.5f;

		public static void ForceHideProfileBar()
		{
			UIW_UIWorld world = FindObjectOfType<UIW_UIWorld>();
			if (world != null)
			{
				world.m_profile_bar.SetActive(false);
			}
		}

		public static void ShowProfileSpeedPointsArrow() { set_speed_points_arrow(true); }

		public static void HideProfileSpeedPointsArrow() { set_speed_points_arrow(false); }

		public static void FadeInProfileSpeedPointsGroup()
		{
			UIW_UIWorld world = FindObjectOfType<UIW_UIWorld>();
			if (world != null)
			{
				world.StartCoroutine(world.fade_in_speed_points());
			}
		}

		static void set_speed_points_arrow(bool show)
		{
			UIW_UIWorld world = FindObjectOfType<UIW_UIWorld>();
			if (world != null)
			{
				world.m_profile_speed_points_arrow.SetActive(show);
			}
		}

		IEnumerator fade_in_speed_points()
		{
			m_profile_speed_points_group.gameObject.SetActive(true);
			for (float t = 0f; t < SPEED_POINTS_FADE_TIME; t += Time.deltaTime)
			{
				m_profile_speed_points_group.alpha = t / SPEED_POINTS_FADE_TIME;
				yield return null;
			}
			m_profile_speed_points_group.alpha = 1f;
		}
	}
}
