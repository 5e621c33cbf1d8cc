using UnityEngine;

namespace DORNEMEX.UI
{
	/// <summary>
	/// Lives in the UI scene and hides it, as when a race takes the screen.
	/// </summary>
	public class UISceneWrangler : MonoBehaviour
	{
		public void DisableScene()
		{
			foreach (GameObject root in gameObject.scene.GetRootGameObjects())
			{
				if (root != gameObject)
				{
					root.SetActive(false);
				}
			}
		}
	}
}
