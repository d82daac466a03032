/// <summary>
/// Describes one tip row for TipsDataStore, loaded from the named JSON asset.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data007373.json")]
[DataBaseClass(typeof(TipsDataStore))]
public class TipsMetadata : BaseMetadata
{

    /// <summary>
    /// The JSON key is upper case "ID", while the field is iD; the attribute string decides which
    /// key is read.
    /// </summary>
    [DataClassField("ID", false)]
    public int iD;

    [DataClassField("loadDescription", false)]
    public string loadDescription;

    [DataClassField("loadDescriptionID", false)]
    public int loadDescriptionID;
}
