using System.Collections.Generic;
using UnityEngine;

namespace DORNEMEX.UI.Elements
{
	/// <summary>
	/// A fade over the screens, pushed by name while something loads and popped when it is done.
	/// </summary>
	public class MUI_ScreenFader : MonoBehaviour
	{
		readonly List<string> m_faders = new List<string>();

		public void PushFader(string name) { m_faders.Add(name); }

		/// <summary>
		/// Popping a fade that was not pushed does nothing.
		/// </summary>
		public void PopFader(string name) { m_faders.Remove(name); }

		public bool IsFaded() { return m_faders.Count > 0; }
	}
}
