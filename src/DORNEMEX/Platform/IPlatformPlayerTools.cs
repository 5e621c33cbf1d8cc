namespace DORNEMEX.Platform
{
	/// <summary>
	/// The platform's views of other players.
	/// </summary>
	public interface IPlatformPlayerTools
	{
		/// <summary>
		/// Opens the profile of the user of that name.
		/// </summary>
		void ViewPlayerInfo(string user);
	}
}
