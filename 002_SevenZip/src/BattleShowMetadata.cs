using UnityEngine;

/// <summary>
/// Rows load from the JSON file in DataClass into BattleShowDataStore. The "ID" key maps to iD, and
/// "opppsiteBuffList" must keep its spelling to match the JSON. The self and opposite sides each
/// carry their own hero, energy, conversation and buff arrays, and nothing here forces those arrays
/// to share a length.
/// </summary>
[System.Serializable]
[DataBaseClass(typeof(BattleShowDataStore))]
[DataClass("Assets/Database/JsonFiles/data007474.json")]
public class BattleShowMetadata : BaseMetadata
{
 /// <summary>
 /// ID
 /// </summary>
[DataClassField("ID", false)]
public int iD;

 /// <summary>
 /// selfHeros
 /// </summary>
[DataClassField("selfHeros", false)]
public int[] selfHeros;

 /// <summary>
 /// selfInitialEnergyList
 /// </summary>
[DataClassField("selfInitialEnergyList", false)]
public int[] selfInitialEnergyList;

 /// <summary>
 /// selfConversationList
 /// </summary>
[DataClassField("selfConversationList", false)]
public int[] selfConversationList;

 /// <summary>
 /// selfBuffList
 /// </summary>
[DataClassField("selfBuffList", false)]
public int[] selfBuffList;

 /// <summary>
 /// oppositeHeros
 /// </summary>
[DataClassField("oppositeHeros", false)]
public int[] oppositeHeros;

 /// <summary>
 /// oppositeInitialEnergyList
 /// </summary>
[DataClassField("oppositeInitialEnergyList", false)]
public int[] oppositeInitialEnergyList;

 /// <summary>
 /// oppositeConversationList
 /// </summary>
[DataClassField("oppositeConversationList", false)]
public int[] oppositeConversationList;

 /// <summary>
 /// opppsiteBuffList
 /// </summary>
[DataClassField("opppsiteBuffList", false)]
public int[] opppsiteBuffList;

 /// <summary>
 /// startConversationList
 /// </summary>
[DataClassField("startConversationList", false)]
public int[] startConversationList;

 /// <summary>
 /// finishConversationList
 /// </summary>
[DataClassField("finishConversationList", false)]
public int[] finishConversationList;

 /// <summary>
 /// finishTime
 /// </summary>
[DataClassField("finishTime", false)]
public int finishTime;

 /// <summary>
 /// finishCamaraEffectType
 /// </summary>
[DataClassField("finishCamaraEffectType", false)]
public int finishCamaraEffectType;

 /// <summary>
 /// sceneID
 /// </summary>
[DataClassField("sceneID", false)]
public int sceneID;

}
