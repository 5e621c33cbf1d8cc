/*
 * Upgrade list built from an UpgradeResourceList through IdDataList, with one extra query that
 * counts upgrades of a given type.
 */
using DORNEMEX.UpgradeData;
using UnityEngine;

namespace DORNEMEX
{
    public class UpgradeList : IdDataList<UpgradeResourceList, UpgradeInfo,
        IUpgradeInfo, UpgradeId>, IUpgradeList
    {
        public UpgradeList(UpgradeResourceList url) : base(url) { }

        /// <summary>
        /// Scans every entry once and returns 0 when none has the requested type.
        /// </summary>
        public int FindCountByUpgradeType(UpgradeType upgrade_type)
        {
            var ret = 0;
            foreach (UpgradeInfo upgrade in this)
            {
                if (upgrade.type == upgrade_type)
                {
                    ++ret;
                }
            }
            return ret;
        }
    }
}
