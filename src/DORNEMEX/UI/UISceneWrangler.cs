using System.Collections.Generic;
using UnityEngine;

namespace DORNEMEX.UI
{
	/// <summary>
	/// Lives in the UI scene and hides it, as when a race takes the screen, and shows it again.
	/// </summary>
	public class UISceneWrangler : MonoBehaviour
	{
		readonly List<GameObject> m_disabled = new List<GameObject>();

		public void DisableScene()
		{
			foreach (GameObject root in gameObject.scene.GetRootGameObjects())
			{
				if (root != gameObject && root.activeSelf)
				{
					root.SetActive(false);
					m_disabled.Add(root);
				}
			}
		}

		/// <summary>
		/// Shows what DisableScene hid.
		/// </summary>
		public void EnableScene()
		{
			foreach (GameObject root in m_disabled)
			{
				root.SetActive(true);
			}
			m_disabled.Clear();
		}
	}
}
