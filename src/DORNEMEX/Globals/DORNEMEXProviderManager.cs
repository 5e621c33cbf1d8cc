using System;
using DORNEMEX.Pitboxes;

namespace DORNEMEX.Globals
{
	/// <summary>
	/// Where the race finds what the game provides it; null until a provider is published.
	/// </summary>
	public static class DORNEMEXProviderManager
	{
		public static Func<IPitboxGraphicalObjectCreator> make_pit_goc;
	}
}
