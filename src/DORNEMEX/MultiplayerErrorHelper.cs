using System;
using System.Collections;
using DORNEMEX.GameState;

namespace DORNEMEX
{
	public static class MultiplayerErrorHelper
	{
		/// <summary>
		/// Each of the model's errors in turn is logged and handed to on_error; they are then gone.
		/// </summary>
		public static IEnumerator ReportErrors(INetGameModel ngm, Action<INetError> on_error)
		{
			foreach (INetError error in ngm.TakeErrors())
			{
				UnityEngine.Debug.Log("[online] error: " + error);
				on_error(error);
			}
			yield break;
		}
	}
}
