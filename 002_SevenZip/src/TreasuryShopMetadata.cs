/// <summary>
/// Describes one treasury shop entry for TreasuryShopDataStore, loaded from the named JSON asset,
/// with costs kept as string arrays.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data007070.json")]
[DataBaseClass(typeof(TreasuryShopDataStore))]
public class TreasuryShopMetadata : BaseMetadata
{

    [DataClassField("enterID", false)]
    public int enterID;

    [DataClassField("enterName", false)]
    public string enterName;

    [DataClassField("enterNameID", false)]
    public int enterNameID;

    [DataClassField("vipEnter", false)]
    public int vipEnter;

    [DataClassField("elfCost", false)]
    public string[] elfCost;

    [DataClassField("elfRestCostBefore", false)]
    public string[] elfRestCostBefore;

    [DataClassField("elfBuyPrice", false)]
    public int elfBuyPrice;

    [DataClassField("elfChestCount", false)]
    public int elfChestCount;

    /// <summary>
    /// The pool and its probabilities are two separate int arrays, and nothing here checks that
    /// their lengths agree.
    /// </summary>
    [DataClassField("elfChestPool", false)]
    public int[] elfChestPool;

    [DataClassField("elfChestPoolProbability", false)]
    public int[] elfChestPoolProbability;


    /// <summary>
    /// The JSON key starts with an upper-case C, while the field starts with a lower-case c.
    /// </summary>
    [DataClassField("ChestOpenTimesPrice", false)]
    public string[] chestOpenTimesPrice;
}
