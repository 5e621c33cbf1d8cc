namespace DORNEMEX
{
	/// <summary>
	/// A game data item known by its id.
	/// </summary>
	public interface IIdResourceType<TId>
	{
		TId id { get; }
	}
}
