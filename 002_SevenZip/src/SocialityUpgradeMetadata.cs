/// <summary>
/// Describes one row per guildLv, loaded from the named JSON asset for SocialityUpgradeDataStore.
/// Each public field is filled from the JSON key named in its DataClassField attribute, so changing
/// that string changes which key is read.
/// </summary>
[System.Serializable]
[DataBaseClass(typeof(SocialityUpgradeDataStore))]
[DataClass("Assets/Database/JsonFiles/data006969.json")]
public class SocialityUpgradeMetadata : BaseMetadata
{

    [DataClassField("guildLv", false)]
    public int guildLv;

    [DataClassField("memberNumber", false)]
    public int memberNumber;

    [DataClassField("elderNumber", false)]
    public int elderNumber;

    [DataClassField("lvUpExp", false)]
    public int lvUpExp;

    [DataClassField("lvUpCost", false)]
    public int lvUpCost;

    /// <summary>
    /// Item costs are kept as raw strings, and nothing in this class parses them.
    /// </summary>
    [DataClassField("lvUpItem", false)]
    public string[] lvUpItem;

    /// <summary>
    /// This is a plain int list that may hold any number of entries.
    /// </summary>
    [DataClassField("openFunction", false)]
    public int[] openFunction;

    [DataClassField("shopID", false)]
    public int shopID;

    [DataClassField("lotteryID", false)]
    public int lotteryID;

    [DataClassField("maxLotteryTime", false)]
    public int maxLotteryTime;

    [DataClassField("maxDonate", false)]
    public int maxDonate;

    [DataClassField("battleManRegular", false)]
    public int battleManRegular;

    [DataClassField("quitPunishTime", false)]
    public int quitPunishTime;

    [DataClassField("lotteryCost", false)]
    public int lotteryCost;

    /// <summary>
    /// The text and its numeric ID are loaded as separate fields; neither is derived from the other
    /// here.
    /// </summary>
    [DataClassField("guildLvDescription", false)]
    public string guildLvDescription;

    [DataClassField("regularFundCost", false)]
    public int regularFundCost;

    /// <summary>
    /// This is a single string, unlike the lvUpItem array.
    /// </summary>
    [DataClassField("regularItemCost", false)]
    public string regularItemCost;

    [DataClassField("guildLvDescriptionID", false)]
    public int guildLvDescriptionID;


    /// <summary>
    /// This is also a single string, read as is.
    /// </summary>
    [DataClassField("changeNameItemCost", false)]
    public string changeNameItemCost;

}
