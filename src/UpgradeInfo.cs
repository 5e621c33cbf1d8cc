/*
 * Describes one upgrade as a Unity asset: its type, sort value, price, display text, optional
 * prerequisite and the car deltas it carries. All data lives in serialized private fields set in
 * the editor and is exposed read-only through IUpgradeInfo. The id is not stored here but read
 * from a linked UpgradeIdAsset. The static comparers order upgrades by price or sort value for
 * List.Sort.
 */
using System;
using DORNEMEX;
using DORNEMEX.UpgradeData;
using UnityEngine;

[Serializable]
public class UpgradeInfo : ScriptableObject, IUpgradeInfo,
    ICSVImporter<UpgradeInfoCSVImportData>,
    IIdResourceType<UpgradeId>
{
    #region Member Variables

    [SerializeField]
    private UpgradeIdAsset _id_asset;
    [SerializeField]
    private UpgradeType _type;
    [SerializeField]
    private int _sortValue;
    /// <summary>
    /// Holds UpgradeId.NullUpgradeId when the upgrade has no prerequisite; hasPrerequisite tests
    /// for exactly that value.
    /// </summary>
    [SerializeField]
    private UpgradeId _prerequisite;
    [SerializeField]
    private int _price;
    [SerializeField]
    private string _upgradeName;
    [SerializeField]
    private string _shortName;
    [SerializeField]
    private string _displayBenefit;
    [SerializeField]
    private string _displayDescription;
    [SerializeField]
    private CarUpgradeDeltas _upgradeDeltas;

    private const string BASE_PATH =
        "Assets/DORNEMEX/Data/GameData/Upgrades/";

    #endregion

    #region IImportCSV implementation

    public bool ImportFromCSVData(UpgradeInfoCSVImportData csv)
    {
        return true;
    }

    #endregion

    #region IUpgradeInfo implimentation

    public UpgradeType type
    {
        get
        {
            return _type;
        }
    }

    public int sortValue
    {
        get
        {
            return _sortValue;
        }
    }

    public int price
    {
        get
        {
            return _price;
        }
    }

    public string upgradeName
    {
        get
        {
            return _upgradeName;
        }
    }

    public string shortName
    {
        get
        {
            return _shortName;
        }
    }

    public string displayBenefit
    {
        get
        {
            return _displayBenefit;
        }
    }

    public string displayDescription
    {
        get
        {
            return _displayDescription;
        }
    }

    // Prerequisite

    public bool hasPrerequisite
    {
        get
        {
            return (_prerequisite != UpgradeId.NullUpgradeId);
        }
    }

    public UpgradeId prerequisite
    {
        get
        {
            return _prerequisite;
        }
    }

    public ICarUpgradeDeltas upgradeDeltas
    {
        get
        {
            return _upgradeDeltas;
        }
    }

    public UpgradeId id
    {
        get
        {
            // The id comes from the linked UpgradeIdAsset, not from a field on this object.
            return _id_asset.id;
        }
    }

    #endregion

    #region Static Methods

    /// <summary>
    /// Ascending by price: prices 100 and 250 give -150, so the cheaper upgrade sorts first.
    /// </summary>
    public static int SortByPrice(IUpgradeInfo a, IUpgradeInfo b)
    {
        return a.price - b.price;
    }

    /// <summary>
    /// Same ascending order for sortValue, lower values first.
    /// </summary>
    public static int SortBySortValue(IUpgradeInfo a, IUpgradeInfo b)
    {
        return a.sortValue - b.sortValue;
    }
    #endregion
}
