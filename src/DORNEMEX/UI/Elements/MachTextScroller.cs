using UnityEngine;

namespace DORNEMEX.UI.Elements
{
	/// <summary>
	/// Moves its content up or down while asked, a fixed distance a second, between the top and
	/// the content's end.
	/// </summary>
	public class MachTextScroller : MonoBehaviour
	{
		[SerializeField]
		RectTransform m_content;

		[SerializeField]
		float m_scroll_speed = 300f;

		[SerializeField]
		float m_content_height = 1000f;

		public float scrollPosition { get { return m_content.localPosition.y; } }

		public void Initialize(DORNEMEXAnimationSystem anim_system)
		{
			m_content.localPosition = Vector3.zero;
		}

		public void ScrollDown() { scroll(m_scroll_speed * Time.deltaTime); }

		public void ScrollUp() { scroll(-m_scroll_speed * Time.deltaTime); }

		void scroll(float distance)
		{
			Vector3 position = m_content.localPosition;
			position.y = DORNEMEXMath.Bound(position.y + distance, 0f, m_content_height);
			m_content.localPosition = position;
		}
	}
}
