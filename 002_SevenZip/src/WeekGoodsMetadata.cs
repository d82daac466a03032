/// <summary>
/// Describes one weekly pack row for WeekGoodsDataStore, loaded from the named JSON asset.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data009494.json")]
[DataBaseClass(typeof(WeekGoodsDataStore))]
public class WeekGoodsMetadata : BaseMetadata
{

    [DataClassField("packID", false)]
    public int packID;

    [DataClassField("dealID", false)]
    public int dealID;

    [DataClassField("packName", false)]
    public string packName;

    [DataClassField("packNameID", false)]
    public int packNameID;

    /// <summary>
    /// The start and end times stay strings, and nothing here parses or compares them.
    /// </summary>
    [DataClassField("sellStartTime", false)]
    public string sellStartTime;

    [DataClassField("sellEndTime", false)]
    public string sellEndTime;

    [DataClassField("packContent", false)]
    public string[] packContent;

    /// <summary>
    /// This is a string despite the Id in its name.
    /// </summary>
    [DataClassField("imagesId", false)]
    public string imagesId;

    [DataClassField("acTimes", false)]
    public int acTimes;
}
