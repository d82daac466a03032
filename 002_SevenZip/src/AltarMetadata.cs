/*
 * Declares one row of altar settings as a serializable Unity class bound to a JSON asset and to
 * AltarDataStore. Every field carries a DataClassField key, and all keys but one match the field
 * name exactly. Besides cost and count values, most of the row is int arrays grouped as
 * DropOut/Probability pairs. The class has no logic of its own. It only fixes the shape that the
 * loader fills.
 */
using System;
using UnityEngine;

[Serializable]
[DataClass("Assets/Database/JsonFiles/data003232.json")]
[DataBaseClass(typeof(AltarDataStore))]
public class AltarMetadata : BaseMetadata
{
    [DataClassField("altarID", false)]
    public int altarID;
    [DataClassField("altarName", false)]
    public string altarName;
    [DataClassField("altarNamePicture", false)]
    public string altarNamePicture;
    [DataClassField("altarExplain", false)]
    public string altarExplain;
    [DataClassField("altarExplainID", false)]
    public int altarExplainID;
    [DataClassField("moneyType", false)]
    public int moneyType;
    [DataClassField("moneyNumber", false)]
    public int moneyNumber;
    [DataClassField("lotteryNumber", false)]
    public int lotteryNumber;
    /// <summary>
    /// The drop arrays below come in pairs that share a prefix: normal, advanced, uncommon, epic
    /// and extra each have a DropOut array and a Probability array.
    /// </summary>
    [DataClassField("dropOutProbability", false)]
    public int[] dropOutProbability;
    [DataClassField("normalDropOut", false)]
    public int[] normalDropOut;
    [DataClassField("normalProbability", false)]
    public int[] normalProbability;
    [DataClassField("advancedDropOut", false)]
    public int[] advancedDropOut;
    [DataClassField("advancedProbability", false)]
    public int[] advancedProbability;
    [DataClassField("uncommonDropOut", false)]
    public int[] uncommonDropOut;
    [DataClassField("uncommonProbability", false)]
    public int[] uncommonProbability;
    [DataClassField("epicDropOut", false)]
    public int[] epicDropOut;
    [DataClassField("epicProbability", false)]
    public int[] epicProbability;
    [DataClassField("extraDropOut", false)]
    public int[] extraDropOut;
    [DataClassField("extraProbability", false)]
    public int[] extraProbability;
    /// <summary>
    /// The key is written "DropOutNumber" with a capital D, while the field is dropOutNumber. The
    /// attribute string, not the field name, carries the key, so renaming the field leaves the key
    /// as it is.
    /// </summary>
    [DataClassField("DropOutNumber", false)]
    public int dropOutNumber;
    [DataClassField("freeNumber", false)]
    public int freeNumber;
    [DataClassField("freeInterval", false)]
    public int freeInterval;
    /// <summary>
    /// first, second and lucky repeat the same DropOut/Probability pairing as the tiers above.
    /// </summary>
    [DataClassField("firstDropOut", false)]
    public int[] firstDropOut;
    [DataClassField("firstProbability", false)]
    public int[] firstProbability;
    [DataClassField("secondDropOut", false)]
    public int[] secondDropOut;
    [DataClassField("secondProbability", false)]
    public int[] secondProbability;
    [DataClassField("altarDescription", false)]
    public string altarDescription;
    [DataClassField("altarDescriptionID", false)]
    public int altarDescriptionID;
    [DataClassField("luckyDropOut", false)]
    public int[] luckyDropOut;
    [DataClassField("luckyProbability", false)]
    public int[] luckyProbability;
    /// <summary>
    /// luckyReset and luckyLimitPoint are plain ints that go with the lucky pair above.
    /// </summary>
    [DataClassField("luckyReset", false)]
    public int luckyReset;
    [DataClassField("luckyLimitPoint", false)]
    public int luckyLimitPoint;

}
