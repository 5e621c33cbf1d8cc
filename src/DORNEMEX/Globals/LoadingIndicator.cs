using System.Collections.Generic;

namespace DORNEMEX.Globals
{
	/// <summary>
	/// The loads in progress, by name; the indicator shows while any is pushed.
	/// </summary>
	public static class LoadingIndicator
	{
		static readonly List<string> s_loads = new List<string>();

		public static void PushLoad(string name)
		{
			s_loads.Add(name);
		}

		public static void PopLoad(string name)
		{
			s_loads.Remove(name);
		}

		public static bool IsLoading()
		{
			return s_loads.Count > 0;
		}
	}
}
