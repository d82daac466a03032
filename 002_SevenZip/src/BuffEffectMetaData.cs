using UnityEngine;

/// <summary>
/// Rows load from the JSON file in DataClass into BuffEffectDataStore. relativeAttributeFactor and
/// loopInterval are floats, so fractional values in the JSON keep their fraction. The int fields
/// need whole numbers.
/// </summary>
[System.Serializable]
[DataBaseClass(typeof(BuffEffectDataStore))]
[DataClass("Assets/Database/JsonFiles/data000505.json")]
public class BuffEffectMetadata : BaseMetadata
{
/// <summary>
/// Buff效果ID
/// </summary>
[DataClassField("buffEffectID", false)]
public int buffEffectID;

/// <summary>
/// 效果类型
/// </summary>
[DataClassField("effectType", false)]
public int effectType;

/// <summary>
/// 效果数值
/// </summary>
[DataClassField("effectValue", false)]
public int effectValue;

/// <summary>
/// 相关数值属性
/// </summary>
[DataClassField("relativeAttributeID", false)]
public int relativeAttributeID;

/// <summary>
/// 相关属性系数
/// </summary>
[DataClassField("relativeAttributeFactor", false)]
public float relativeAttributeFactor;

/// <summary>
/// 效果来源
/// </summary>
[DataClassField("effectSource", false)]
public int effectSource;

/// <summary>
/// 跳秒间隔
/// </summary>
[DataClassField("loopInterval", false)]
public float loopInterval;

}
