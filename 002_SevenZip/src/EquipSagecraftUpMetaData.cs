using UnityEngine;

/// <summary>
/// Rows load from the JSON file in DataClass into EquipSagecraftUpDataStore, with "ID" mapped to
/// iD. attributeUp is a float multiplier, and the other values must be whole numbers.
/// </summary>
[System.Serializable]
[DataBaseClass(typeof(EquipSagecraftUpDataStore))]
[DataClass("Assets/Database/JsonFiles/data002626.json")]
public class EquipSagecraftUpMetadata : BaseMetadata
{
 /// <summary>
 /// 装备强化ID
 /// </summary>
[DataClassField("ID", false)]
public int iD;

 /// <summary>
 /// 装备颜色
 /// </summary>
[DataClassField("equipColour", false)]
public int equipColour;

 /// <summary>
 /// 圣装等级
 /// </summary>
[DataClassField("sagecraftLevel", false)]
public int sagecraftLevel;

 /// <summary>
 /// 圣装经验
 /// </summary>
[DataClassField("sagecraftEXP", false)]
public int sagecraftEXP;

 /// <summary>
 /// 圣装消耗金币
 /// </summary>
[DataClassField("costGold", false)]
public int costGold;

 /// <summary>
 /// 属性提升倍数
 /// </summary>
[DataClassField("attributeUp", false)]
public float attributeUp;

}
