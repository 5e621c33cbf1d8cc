namespace DORNEMEX.UpgradeData
{
	/// <summary>
	/// An upgrade of the catalogue: what kind, its price and order, and the upgrade it needs first.
	/// </summary>
	public interface IUpgradeInfo : IIdResourceType<UpgradeId>
	{
		UpgradeType type { get; }
		int sortValue { get; }
		int price { get; }
		string upgradeName { get; }
		bool hasPrerequisite { get; }
		UpgradeId prerequisite { get; }
	}
}
