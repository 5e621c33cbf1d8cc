using UnityEngine;

namespace DORNEMEX
{
	/// <summary>
	/// Lets designers create upgrade list assets from the Unity create menu.
	/// </summary>
	[CreateAssetMenu(fileName = "New Upgrade List.asset",
					 menuName = "DORNEMEX/Upgrade List")]
	[System.Serializable]
	public class UpgradeResourceList : ResourceList<UpgradeInfo, UpgradeData.IUpgradeInfo> { }
}
