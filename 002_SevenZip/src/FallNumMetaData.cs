using UnityEngine;

/// <summary>
/// Rows load from the JSON file in DataClass into FallNumDataStore. stageBuff is an array, but it
/// shares a single stageBuffDescription string and ID.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data008686.json")]
[DataBaseClass(typeof(FallNumDataStore))]
public class FallNumMetadata : BaseMetadata
{
/// <summary>
/// 失败次数
/// </summary>
[DataClassField("failNum", false)]
public int failNum;

/// <summary>
/// 关卡开始提示
/// </summary>
[DataClassField("stageDescription", false)]
public string stageDescription;

/// <summary>
/// buff的ID
/// </summary>
[DataClassField("stageBuff", false)]
public int[] stageBuff;

/// <summary>
/// buff的简介
/// </summary>
[DataClassField("stageBuffDescription", false)]
public string stageBuffDescription;

/// <summary>
/// buff的简介ID
/// </summary>
[DataClassField("stageBuffDescriptionID", false)]
public int stageBuffDescriptionID;

}
