namespace DORNEMEX.Globals
{
	/// <summary>
	/// Holds the race's messages back while it is not ready for them.
	/// </summary>
	public interface IMGIRaceMessageRelayRestrictor
	{
		bool MessagesAreAllowed();
	}
}
