using System;
using System.Collections.Generic;
using DORNEMEX.Types;

namespace DORNEMEX.Globals
{
	/// <summary>
	/// Lives in a race scene: raises the race's fixed-step events, the early one first, so input
	/// is read before the rest of the race steps. While a restrictor refuses, no message goes out.
	/// </summary>
	public class DORNEMEXRaceMessageRelayer : MonoSingleton<DORNEMEXRaceMessageRelayer>
	{
		public event Action e_OnEarlyFixedUpdate;
		public event Action e_OnFixedUpdate;

		readonly List<IMGIRaceMessageRelayRestrictor> m_restrictors = new List<IMGIRaceMessageRelayRestrictor>();

		public static bool IsInstantiated { get { return Instance != null; } }

		/// <summary>
		/// Adds the restrictor when there is a relayer; a restrictor that is a destroyed object
		/// no longer counts.
		/// </summary>
		public static void TryAddRestrictor(IMGIRaceMessageRelayRestrictor restrictor)
		{
			if (IsInstantiated && !Instance.m_restrictors.Contains(restrictor))
			{
				Instance.m_restrictors.Add(restrictor);
			}
		}

		public bool MessagesAreAllowed()
		{
			m_restrictors.RemoveAll(r => r is UnityEngine.Object o && o == null);
			return m_restrictors.TrueForAll(r => r.MessagesAreAllowed());
		}

		void FixedUpdate()
		{
			if (!MessagesAreAllowed())
			{
				return;
			}
			if (e_OnEarlyFixedUpdate != null)
			{
				e_OnEarlyFixedUpdate();
			}
			if (e_OnFixedUpdate != null)
			{
				e_OnFixedUpdate();
			}
		}
	}
}
