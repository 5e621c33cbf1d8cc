namespace DORNEMEX.Platform
{
	/// <summary>
	/// Called when the platform's network connection drops.
	/// </summary>
	public delegate void PlatformNetworkConnectionDisconnectHandler();

	public interface IPlatformNetworkConnectionManager
	{
		void InstallDisconnectHandler(PlatformNetworkConnectionDisconnectHandler h);
		void UninstallDisconnectHandler();
	}
}
