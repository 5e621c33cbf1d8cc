/*
 * String-backed id for upgrades; UpgradeInfo.hasPrerequisite compares against NullUpgradeId, and
 * MOMENTUM_UPGRADE_ID names one fixed upgrade.
 */
using System;

[Serializable]
public class UpgradeId : BaseIdType<string, UpgradeId>
{
    public static UpgradeId NullUpgradeId = new UpgradeId("<NULL>");
    public static readonly UpgradeId MOMENTUM_UPGRADE_ID = new UpgradeId("momentum");

    #region Object

    public UpgradeId() { }
    private UpgradeId(string val) : base(val) { }

    #endregion
}
