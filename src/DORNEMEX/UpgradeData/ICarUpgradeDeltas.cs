namespace DORNEMEX.UpgradeData
{
	/// <summary>
	/// The stat changes an upgrade makes to a car.
	/// </summary>
	public interface ICarUpgradeDeltas { }
}
