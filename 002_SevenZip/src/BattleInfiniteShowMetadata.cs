using UnityEngine;

/// <summary>
/// Each row is read from the JSON file named in DataClass and handed to
/// BattleInfiniteShowDataStore. Each DataClassField string must match the JSON key exactly, so the
/// "ID" key fills iD and the key "opppsiteBuffList" must keep that spelling or the field loads
/// empty. The ten strikeMonsterNN and strikeBossNN pairs are separate fields. Adding an eleventh
/// pair therefore needs both a new field and a matching JSON key, and nothing here links
/// strikeNumber to how many pairs are filled.
/// </summary>
[System.Serializable]
[DataBaseClass(typeof(BattleInfiniteShowDataStore))]
[DataClass("Assets/Database/JsonFiles/data007575.json")]
public class BattleInfiniteShowMetadata : BaseMetadata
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
 /// strikeNumber
 /// </summary>
[DataClassField("strikeNumber", false)]
public int strikeNumber;

 /// <summary>
 /// strikeMonster01
 /// </summary>
[DataClassField("strikeMonster01", false)]
public int[] strikeMonster01;

 /// <summary>
 /// strikeBoss01
 /// </summary>
[DataClassField("strikeBoss01", false)]
public int[] strikeBoss01;

 /// <summary>
 /// strikeMonster02
 /// </summary>
[DataClassField("strikeMonster02", false)]
public int[] strikeMonster02;

 /// <summary>
 /// strikeBoss02
 /// </summary>
[DataClassField("strikeBoss02", false)]
public int[] strikeBoss02;

 /// <summary>
 /// strikeMonster03
 /// </summary>
[DataClassField("strikeMonster03", false)]
public int[] strikeMonster03;

 /// <summary>
 /// strikeBoss03
 /// </summary>
[DataClassField("strikeBoss03", false)]
public int[] strikeBoss03;

 /// <summary>
 /// strikeMonster04
 /// </summary>
[DataClassField("strikeMonster04", false)]
public int[] strikeMonster04;

 /// <summary>
 /// strikeBoss04
 /// </summary>
[DataClassField("strikeBoss04", false)]
public int[] strikeBoss04;

 /// <summary>
 /// strikeMonster05
 /// </summary>
[DataClassField("strikeMonster05", false)]
public int[] strikeMonster05;

 /// <summary>
 /// strikeBoss05
 /// </summary>
[DataClassField("strikeBoss05", false)]
public int[] strikeBoss05;

 /// <summary>
 /// strikeMonster06
 /// </summary>
[DataClassField("strikeMonster06", false)]
public int[] strikeMonster06;

 /// <summary>
 /// strikeBoss06
 /// </summary>
[DataClassField("strikeBoss06", false)]
public int[] strikeBoss06;

 /// <summary>
 /// strikeMonster07
 /// </summary>
[DataClassField("strikeMonster07", false)]
public int[] strikeMonster07;

 /// <summary>
 /// strikeBoss07
 /// </summary>
[DataClassField("strikeBoss07", false)]
public int[] strikeBoss07;

 /// <summary>
 /// strikeMonster08
 /// </summary>
[DataClassField("strikeMonster08", false)]
public int[] strikeMonster08;

 /// <summary>
 /// strikeBoss08
 /// </summary>
[DataClassField("strikeBoss08", false)]
public int[] strikeBoss08;

 /// <summary>
 /// strikeMonster09
 /// </summary>
[DataClassField("strikeMonster09", false)]
public int[] strikeMonster09;

 /// <summary>
 /// strikeBoss09
 /// </summary>
[DataClassField("strikeBoss09", false)]
public int[] strikeBoss09;

 /// <summary>
 /// strikeMonster10
 /// </summary>
[DataClassField("strikeMonster10", false)]
public int[] strikeMonster10;

 /// <summary>
 /// strikeBoss10
 /// </summary>
[DataClassField("strikeBoss10", false)]
public int[] strikeBoss10;

 /// <summary>
 /// sceneID
 /// </summary>
[DataClassField("sceneID", false)]
public int sceneID;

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
 /// selfBuffList
 /// </summary>
[DataClassField("selfBuffList", false)]
public int[] selfBuffList;

 /// <summary>
 /// opppsiteBuffList
 /// </summary>
[DataClassField("opppsiteBuffList", false)]
public int[] opppsiteBuffList;

 /// <summary>
 /// selfInitialEnergy
 /// </summary>
[DataClassField("selfInitialEnergy", false)]
public int selfInitialEnergy;

 /// <summary>
 /// oppositeInitialEnergy
 /// </summary>
[DataClassField("oppositeInitialEnergy", false)]
public int oppositeInitialEnergy;

}
