/*
 * A data list of upgrades that can count those of one type.
 */
namespace DORNEMEX.UpgradeData
{
	public interface IUpgradeList : IDataList<IUpgradeInfo, UpgradeId>
	{
		int FindCountByUpgradeType(UpgradeType upgrade_type);
	}
}
