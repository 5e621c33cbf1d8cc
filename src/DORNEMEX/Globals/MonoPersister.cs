using UnityEngine;

namespace DORNEMEX.Globals
{
	public static class MonoPersister
	{
		/// <summary>
		/// Keeps the object alive across scene loads.
		/// </summary>
		public static void MakePersistent(GameObject go)
		{
			Object.DontDestroyOnLoad(go);
		}
	}
}
