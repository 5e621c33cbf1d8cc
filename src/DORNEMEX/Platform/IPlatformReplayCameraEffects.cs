namespace DORNEMEX.Platform
{
	/// <summary>
	/// The platform's camera effects in a race's replays, from the race's start to its end.
	/// </summary>
	public interface IPlatformReplayCameraEffects
	{
		void Startup();
		void Shutdown();
	}
}
