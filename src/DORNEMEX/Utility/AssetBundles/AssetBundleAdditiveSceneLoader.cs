using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace DORNEMEX.Utility.AssetBundles
{
	/// <summary>
	/// Loads a scene from its asset bundle (a path under the streaming assets) next to the scenes
	/// already loaded, then tells its scene's objects; the scene goes when this object does.
	/// </summary>
	public class AssetBundleAdditiveSceneLoader : MonoBehaviour
	{
		public string sceneBundle;
		public string sceneName;
		[SerializeField] private UnityEvent m_on_loaded;

		IEnumerator Start()
		{
			AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, sceneBundle));
			yield return request;
			yield return SceneManager.LoadSceneAsync(sceneName, LoadSceneMode.Additive);
			// The loaded scene keeps what it needs, so the bundle can go.
			request.assetBundle.Unload(false);
			m_on_loaded.Invoke();
		}

		void OnDestroy()
		{
			SceneManager.UnloadSceneAsync(sceneName);
		}
	}
}
