namespace DORNEMEX
{
	/// <summary>
	/// Where the player is in the front end, and what went wrong that a screen must tell them.
	/// </summary>
	public static class ApplicationState
	{
		public enum ScreenState
		{
			NONE,
			TITLE,
		}

		public enum ErrorState
		{
			NONE,
			NO_USER,
			SAVE_VERSION_MISMATCH,
		}

		static ScreenState s_screen_state;
		static ErrorState s_error_state;

		public static void EnterScreen(ScreenState state) { s_screen_state = state; }

		public static ErrorState GetErrorState() { return s_error_state; }

		public static void SetErrorState(ErrorState state) { s_error_state = state; }

		public static void ClearErrorState() { s_error_state = ErrorState.NONE; }

		/// <summary>
		/// An error is waiting to be told, so the flow goes back to the screen that tells it.
		/// </summary>
		public static bool ShouldReturnToScreen() { return s_error_state != ErrorState.NONE; }
	}
}
