using System.Collections;
using DORNEMEX.Globals;
using UnityEngine;

namespace DORNEMEX.UI
{
	/// <summary>
	/// Lives in the start scene: gets the UI ready once the app has inited.
	/// </summary>
	public class UIInit : MonoBehaviour
	{
		bool m_inited;

		IEnumerator Start()
		{
			while (!AppManager.IsInited())
			{
				yield return null;
			}
			m_inited = true;
		}

		public bool IsInited() { return m_inited; }
	}
}
