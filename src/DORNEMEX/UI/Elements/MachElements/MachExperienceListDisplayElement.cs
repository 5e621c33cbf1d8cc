using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI.Elements.MachElements
{
	/// <summary>
	/// The part of a driving-experience card that shows its description.
	/// </summary>
	public class MachExperienceListDisplayElement : MonoBehaviour
	{
		[SerializeField]
		Text m_body;

		public void SetBody(string body) { m_body.text = body; }
	}
}
