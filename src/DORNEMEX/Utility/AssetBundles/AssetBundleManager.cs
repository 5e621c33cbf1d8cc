using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace DORNEMEX.Utility.AssetBundles
{
	/// <summary>
	/// The asset bundles that are loaded, by name (a path under the streaming assets), and the
	/// assets taken from them.
	/// </summary>
	public static class AssetBundleManager
	{
		static readonly Dictionary<string, AssetBundle> s_bundles = new Dictionary<string, AssetBundle>();

		/// <summary>
		/// Loads the bundle unless it is loaded already; a bundle that is not there stays unloaded.
		/// </summary>
		public static IEnumerator LoadBundleAsync(string bundle_name)
		{
			if (s_bundles.TryGetValue(bundle_name, out AssetBundle loaded) && loaded != null)
			{
				yield break;
			}
			AssetBundleCreateRequest request = AssetBundle.LoadFromFileAsync(Path.Combine(Application.streamingAssetsPath, bundle_name));
			yield return request;
			if (request.assetBundle != null)
			{
				s_bundles[bundle_name] = request.assetBundle;
			}
		}

		/// <summary>
		/// The request's asset is null when the bundle is not loaded or holds no such asset.
		/// </summary>
		public static AssetBundleRequest GetAssetFromBundleAsync<T>(string bundle_name, string asset_name) where T : Object
		{
			if (!s_bundles.TryGetValue(bundle_name, out AssetBundle bundle) || bundle == null)
			{
				return new AssetBundleRequest();
			}
			return bundle.LoadAssetAsync<T>(asset_name);
		}

		/// <summary>
		/// The assets already taken from the bundle stay.
		/// </summary>
		public static void UnloadBundle(string bundle_name)
		{
			if (s_bundles.TryGetValue(bundle_name, out AssetBundle bundle))
			{
				s_bundles.Remove(bundle_name);
				if (bundle != null)
				{
					bundle.Unload(false);
				}
			}
		}
	}
}
