/// <summary>
/// Asset wrapping one UpgradeId; UpgradeInfo.id reads the upgrade's id through it.
/// </summary>
public class UpgradeIdAsset : BaseIdAsset<string, UpgradeId>
{
    #region Object

    public UpgradeIdAsset() { }

    #endregion
}
