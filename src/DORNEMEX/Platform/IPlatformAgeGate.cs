namespace DORNEMEX.Platform
{
	/// <summary>
	/// Whether the platform asks the player's age itself, so the game need not.
	/// </summary>
	public interface IPlatformAgeGate
	{
		bool PlatformHasAgeGate();
	}
}
