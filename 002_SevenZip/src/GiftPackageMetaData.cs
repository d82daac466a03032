using UnityEngine;

/// <summary>
/// Rows load from the JSON file in DataClass into GiftPackageDataStore, with "ID" mapped to iD.
/// giftContent is a string array whose entries this class leaves unparsed.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data008181.json")]
[DataBaseClass(typeof(GiftPackageDataStore))]
public class GiftPackageMetadata : BaseMetadata
{
/// <summary>
/// ID
/// </summary>
[DataClassField("ID", false)]
public int iD;

/// <summary>
/// 礼包名
/// </summary>
[DataClassField("giftName", false)]
public string giftName;

/// <summary>
/// 礼包类型
/// </summary>
[DataClassField("giftType", false)]
public int giftType;

/// <summary>
/// 礼包内容
/// </summary>
[DataClassField("giftContent", false)]
public string[] giftContent;

/// <summary>
/// 礼包名IDgiftNameID
/// </summary>
[DataClassField("giftNameID", false)]
public int giftNameID;

}
