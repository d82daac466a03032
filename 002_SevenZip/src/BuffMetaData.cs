using UnityEngine;

/// <summary>
/// Rows load from the JSON file in DataClass into BuffEffectDataStore's sibling BuffDataStore.
/// buffEffectIDs lists entries by ID, presumably keyed to BuffEffectMetadata.buffEffectID, and
/// persistTime is a float count of seconds per its own comment. Each key string must stay matched
/// to the JSON column.
/// </summary>
[System.Serializable]
[DataBaseClass(typeof(BuffDataStore))]
[DataClass("Assets/Database/JsonFiles/data000404.json")]
public class BuffMetadata : BaseMetadata
{
/// <summary>
/// BuffID
/// </summary>
[DataClassField("buffID", false)]
public int buffID;

/// <summary>
/// Buff名称
/// </summary>
[DataClassField("buffName", false)]
public string buffName;

/// <summary>
/// Buff描述
/// </summary>
[DataClassField("buffDescription", false)]
public string buffDescription;

/// <summary>
/// Buff等级
/// </summary>
[DataClassField("buffLevel", false)]
public int buffLevel;

/// <summary>
/// buff类型
/// </summary>
[DataClassField("buffType", false)]
public int buffType;

/// <summary>
/// 互斥的BuffID
/// </summary>
[DataClassField("conflictID", false)]
public int conflictID;

/// <summary>
/// 产生的状态
/// </summary>
[DataClassField("openedSigns", false)]
public int[] openedSigns;

/// <summary>
/// 产生的buff效果
/// </summary>
[DataClassField("buffEffectIDs", false)]
public int[] buffEffectIDs;

/// <summary>
/// 存在的时间(秒)
/// </summary>
[DataClassField("persistTime", false)]
public float persistTime;

/// <summary>
/// 消耗类型
/// </summary>
[DataClassField("consumeType", false)]
public int consumeType;

/// <summary>
/// 可消耗值
/// </summary>
[DataClassField("consumableValue", false)]
public int consumableValue;

/// <summary>
/// 叠加属性
/// </summary>
[DataClassField("nestificationType", false)]
public int nestificationType;

/// <summary>
/// 叠加次数上限
/// </summary>
[DataClassField("nestificationLimit", false)]
public int nestificationLimit;

/// <summary>
/// 免疫状态
/// </summary>
[DataClassField("openedImmuneSigns", false)]
public int[] openedImmuneSigns;

/// <summary>
/// Buff贴图
/// </summary>
[DataClassField("buffPrefab", false)]
public int buffPrefab;

/// <summary>
/// Buff自定义特效
/// </summary>
[DataClassField("buffPrototypeID", false)]
public int buffPrototypeID;

}
