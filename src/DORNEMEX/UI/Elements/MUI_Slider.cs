using UnityEngine;

namespace DORNEMEX.UI.Elements
{
	/// <summary>
	/// A gauge filled to selectedAmt (0 to 1).
	/// </summary>
	public class MUI_Slider : MonoBehaviour
	{
		public float selectedAmt;
	}
}
