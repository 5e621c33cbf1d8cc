using System.Collections;
using DORNEMEX.CarManager;
using UnityEngine;
using UnityEngine.UI;

namespace DORNEMEX.UI
{
	/// <summary>
	/// The car shown in the front end; here its make and paint scheme are shown as a label.
	/// </summary>
	public static class UICar
	{
		static Text s_label;

		public static IEnumerator SetCarAppearance(CarAppearanceId id)
		{
			if (s_label == null)
			{
				s_label = new GameObject("UICar").AddComponent<Text>();
			}
			ICarAppearance appearance = CarAppearanceManager.GetCarAppearance(id);
			s_label.text = appearance == null ? "" : appearance.model + " " + id;
			yield break;
		}
	}
}
