using UnityEngine;

/// <summary>
/// Rows load from the JSON file in DataClass into FriendItemClaimDataStore, with "ID" mapped to iD.
/// itemName and itemNameID are separate keys.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data008585.json")]
[DataBaseClass(typeof(FriendItemClaimDataStore))]
public class FriendItemClaimMetadata : BaseMetadata
{
/// <summary>
/// ID
/// </summary>
[DataClassField("ID", false)]
public int iD;

/// <summary>
/// 家园道具
/// </summary>
[DataClassField("itemID", false)]
public int itemID;

/// <summary>
/// 道具名称
/// </summary>
[DataClassField("itemName", false)]
public string itemName;

/// <summary>
/// 叠加数
/// </summary>
[DataClassField("stackNumber", false)]
public int stackNumber;

/// <summary>
/// 道具名称IDitemNameID
/// </summary>
[DataClassField("itemNameID", false)]
public int itemNameID;

}
