/*
 * The kinds of upgrade an IUpgradeInfo's type can name.
 */
namespace DORNEMEX.UpgradeData
{
	public enum UpgradeType
	{
		ENGINE,
		AERO,
		SUSPENSION,
		PIT_CREW,
		MOMENTUM,
	}
}
