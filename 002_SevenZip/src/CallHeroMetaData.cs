using UnityEngine;

/// <summary>
/// Rows load from the JSON file in DataClass into CallHeroDataStore. costItemIDs and costItemNumber
/// are separate arrays, and nothing here forces them to the same length.
/// </summary>
[System.Serializable]
[DataBaseClass(typeof(CallHeroDataStore))]
[DataClass("Assets/Database/JsonFiles/data001919.json")]
public class CallHeroMetadata : BaseMetadata
{
/// <summary>
/// 英雄颜色
/// </summary>
[DataClassField("heroColour", false)]
public int heroColour;

/// <summary>
/// 金币花费
/// </summary>
[DataClassField("goldCost", false)]
public int goldCost;

/// <summary>
/// 消耗碎片
/// </summary>
[DataClassField("debrisCost", false)]
public int debrisCost;

/// <summary>
/// 英雄合成ID
/// </summary>
[DataClassField("costItemIDs", false)]
public int[] costItemIDs;

/// <summary>
/// 英雄合成数量
/// </summary>
[DataClassField("costItemNumber", false)]
public int[] costItemNumber;

/// <summary>
/// 全功能碎片ID
/// </summary>
[DataClassField("allPowerDebrisID", false)]
public int allPowerDebrisID;

}
