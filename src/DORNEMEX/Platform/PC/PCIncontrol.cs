/*
 * A coroutine that loads the InControl prefab from Resources without blocking, then instantiates
 * it and makes the instance persistent. If the asset is missing, it reports this and stops without
 * instantiating.
 */
using System.Collections;
using DORNEMEX.Globals;
using DORNEMEX.Types;
using UnityEngine;
using InControl;

namespace DORNEMEX.Platform.PC
{
	public static class PCIncontrol
	{
		public static IEnumerator InstantiateIncontrol()
		{
			const string RESOURCE = "InControl";
			ResourceRequest req = Resources.LoadAsync(RESOURCE);
			yield return req;
			Object prefab = req.asset;
			if (prefab == null)
			{
				Debug.Log.LogReportFormat("PCIncontrol: {0} is null", RESOURCE);
				yield break;
			}
			// The as-cast gives null if the loaded asset is not a GameObject.
			var go = Object.Instantiate(prefab) as GameObject;
			MonoPersister.MakePersistent(go);
		}
	}
}
