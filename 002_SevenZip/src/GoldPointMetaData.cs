using UnityEngine;

/// <summary>
/// Rows load from the JSON file in DataClass into GoldPointDataStore. multipleMax and multipleOdds
/// are ints, so any fractional odds or multiples cannot be stored here.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data002828.json")]
[DataBaseClass(typeof(GoldPointDataStore))]
public class GoldPointMetadata : BaseMetadata
{
/// <summary>
/// 点金次数
/// </summary>
[DataClassField("goldPointNumber", false)]
public int goldPointNumber;

/// <summary>
/// 消耗钻石
/// </summary>
[DataClassField("costDiamond", false)]
public int costDiamond;

/// <summary>
/// 获得金币数
/// </summary>
[DataClassField("gold", false)]
public int gold;

/// <summary>
/// 最大暴击倍数
/// </summary>
[DataClassField("multipleMax", false)]
public int multipleMax;

/// <summary>
/// 暴击概率
/// </summary>
[DataClassField("multipleOdds", false)]
public int multipleOdds;

}
