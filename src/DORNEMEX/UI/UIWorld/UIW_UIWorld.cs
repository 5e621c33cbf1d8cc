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

		public static void ForceHideProfileBar()
		{
			UIW_UIWorld world = FindObjectOfType<UIW_UIWorld>();
			if (world != null)
			{
				world.m_profile_bar.SetActive(false);
			}
		}
	}
}
