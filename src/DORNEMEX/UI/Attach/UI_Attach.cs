using UnityEngine;

namespace DORNEMEX.UI.Attach
{
	/// <summary>
	/// The points of the UI that screens attach to, such as the screen fader.
	/// </summary>
	public class UI_Attach : MonoBehaviour
	{
		[SerializeField] Elements.MUI_ScreenFader m_screen_fader;

		public GameObject GetScreenFaderAttachPoint() { return m_screen_fader.gameObject; }
	}
}
