using UnityEngine;

/// <summary>
/// Rows load from the JSON file in DataClass into EquipSchemeDataStore. The six equipment IDs are
/// separate fields rather than an array, so a seventh slot needs both a new field and a new JSON
/// key.
/// </summary>
[System.Serializable]
[DataBaseClass(typeof(EquipSchemeDataStore))]
[DataClass("Assets/Database/JsonFiles/data000606.json")]
public class EquipSchemeMetadata : BaseMetadata
{
 /// <summary>
 /// 装备套装配置ID
 /// </summary>
[DataClassField("equipmentID", false)]
public int equipmentID;

 /// <summary>
 /// 描述
 /// </summary>
[DataClassField("describe", false)]
public string describe;

 /// <summary>
 /// equipment1ID
 /// </summary>
[DataClassField("equipment1ID", false)]
public int equipment1ID;

 /// <summary>
 /// equipment2ID
 /// </summary>
[DataClassField("equipment2ID", false)]
public int equipment2ID;

 /// <summary>
 /// equipment3ID
 /// </summary>
[DataClassField("equipment3ID", false)]
public int equipment3ID;

 /// <summary>
 /// equipment4ID
 /// </summary>
[DataClassField("equipment4ID", false)]
public int equipment4ID;

 /// <summary>
 /// equipment5ID
 /// </summary>
[DataClassField("equipment5ID", false)]
public int equipment5ID;

 /// <summary>
 /// equipment6ID
 /// </summary>
[DataClassField("equipment6ID", false)]
public int equipment6ID;

}
