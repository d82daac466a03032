/// <summary>
/// Describes one VIP level row for VIPDataStore, loaded from the named JSON asset. Each field is
/// bound by its DataClassField string, and most are single int limits or counts for that level.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data002525.json")]
[DataBaseClass(typeof(VIPDataStore))]
public class VIPMetadata : BaseMetadata
{

    [DataClassField("vipLevel", false)]
    public int vipLevel;

    [DataClassField("vipEXP", false)]
    public int vipEXP;

    /// <summary>
    /// The field name and the JSON key share the same spelling, so both must change together.
    /// </summary>
    [DataClassField("buyEnargyNumber", false)]
    public int buyEnargyNumber;

    [DataClassField("resetNormalNumber", false)]
    public int resetNormalNumber;

    [DataClassField("resetEliteNumber", false)]
    public int resetEliteNumber;

    [DataClassField("resetResourceNumber", false)]
    public int resetResourceNumber;

    [DataClassField("resetEquipNumber", false)]
    public int resetEquipNumber;

    [DataClassField("expeditionNumber", false)]
    public int expeditionNumber;

    [DataClassField("goldPoint", false)]
    public int goldPoint;

    /// <summary>
    /// The items and their numbers are two separate int arrays, and no check here ties their
    /// lengths together.
    /// </summary>
    [DataClassField("oneDayItem", false)]
    public int[] oneDayItem;

    [DataClassField("oneDayItemNumber", false)]
    public int[] oneDayItemNumber;

    /// <summary>
    /// The description text and descriptionID are loaded independently.
    /// </summary>
    [DataClassField("vipDescription", false)]
    public string vipDescription;

    [DataClassField("descriptionID", false)]
    public int descriptionID;

    [DataClassField("buyChallengeNumber", false)]
    public int buyChallengeNumber;

    [DataClassField("exoticBattlefieldNumber", false)]
    public int exoticBattlefieldNumber;

    [DataClassField("freeSweepCount", false)]
    public int freeSweepCount;

    [DataClassField("sendEnergyLimit", false)]
    public int sendEnergyLimit;

    [DataClassField("sendItemLimit", false)]
    public int sendItemLimit;

    [DataClassField("energyLimit", false)]
    public int energyLimit;

    [DataClassField("goldDonateLimit", false)]
    public int goldDonateLimit;

}
