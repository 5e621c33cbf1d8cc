using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Elements
{
	public enum CONTROLLER_BUTTONS
	{
		ACCEPT,
		CANCEL,
		ALT1,
		ALT2,
	}

	/// <summary>
	/// A button's icon with what the button does: the text shows as it is set, and at start; the rest
	/// of the settings on UpdateData; the icon is the platform's image of the button; hiding and showing at once.
	/// </summary>
	public class MUI_ButtonPrompt : MonoBehaviour
	{
		public CONTROLLER_BUTTONS buttonPromptButton;
		public string buttonPromptText = "";

		[SerializeField]
		Text m_text;

		[SerializeField]
		Image m_icon;

		bool m_hidden;

		public void SetButtonPromptText(string text)
		{
			buttonPromptText = text;
			m_text.text = text;
		}

		public void SetHidden(bool hidden)
		{
			m_hidden = hidden;
			gameObject.SetActive(!hidden);
		}

		public void UpdateData()
		{
			m_text.text = buttonPromptText;
			update_icon();
			gameObject.SetActive(!m_hidden);
		}

		void Start()
		{
			m_text.text = buttonPromptText;
		}

		void OnEnable()
		{
			update_icon();
		}

		/// <summary>
		/// The button's image from the platform's set, where the scene holds the library.
		/// </summary>
		void update_icon()
		{
			if (DORNEMEXButtonPromptImageLibrary.Instance == null)
			{
				return;
			}
			Sprite[] images = DORNEMEXButtonPromptImageLibrary.GetButtonPromptImages();
			if (images != null && (int)buttonPromptButton < images.Length)
			{
				m_icon.sprite = images[(int)buttonPromptButton];
			}
		}
	}
}
