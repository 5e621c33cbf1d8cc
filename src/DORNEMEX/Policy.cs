namespace DORNEMEX
{
	public static class Policy
	{
		/// <summary>
		/// A release build is any build that is not a development build.
		/// </summary>
		public static bool IsReleaseBuild()
		{
			return !UnityEngine.Debug.isDebugBuild;
		}
	}
}
