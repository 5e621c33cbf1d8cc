using System;
using DORNEMEX.Types;

namespace DORNEMEX.Globals
{
	/// <summary>
	/// Lives in a race scene: raises the race's fixed-step events, the early one first, so input
	/// is read before the rest of the race steps.
	/// </summary>
	public class DORNEMEXRaceMessageRelayer : MonoSingleton<DORNEMEXRaceMessageRelayer>
	{
		public event Action e_OnEarlyFixedUpdate;

		public static bool IsInstantiated { get { return Instance != null; } }

		void FixedUpdate()
		{
			if (e_OnEarlyFixedUpdate != null)
			{
				e_OnEarlyFixedUpdate();
			}
		}
	}
}
