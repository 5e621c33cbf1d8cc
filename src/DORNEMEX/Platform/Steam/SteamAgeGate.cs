namespace DORNEMEX.Platform.Steam
{
	/// <summary>
	/// Steam asks no age of its own; the game's age verification is used.
	/// </summary>
	public class SteamAgeGate : IPlatformAgeGate
	{
		public bool PlatformHasAgeGate() { return false; }
	}
}
