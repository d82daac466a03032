using UnityEngine;

/// <summary>
/// Rows load from the JSON file in DataClass into DockDataStore. The dropOut lists are fixed fields
/// named lv30 through lv110, so another tier needs both a new field and a new JSON key. dockCost is
/// a string array, while plusTimePrice is an int array.
/// </summary>
[System.Serializable]
[DataBaseClass(typeof(DockDataStore))]
[DataClass("Assets/Database/JsonFiles/data009393.json")]
public class DockMetadata : BaseMetadata
{
 /// <summary>
 /// dockID
 /// </summary>
[DataClassField("dockID", false)]
public int dockID;

 /// <summary>
 /// dockName
 /// </summary>
[DataClassField("dockName", false)]
public string dockName;

 /// <summary>
 /// dockNameID
 /// </summary>
[DataClassField("dockNameID", false)]
public int dockNameID;

 /// <summary>
 /// vipEnter
 /// </summary>
[DataClassField("vipEnter", false)]
public int vipEnter;

 /// <summary>
 /// dockCost
 /// </summary>
[DataClassField("dockCost", false)]
public string[] dockCost;

 /// <summary>
 /// dockBuy
 /// </summary>
[DataClassField("dockBuy", false)]
public int dockBuy;

 /// <summary>
 /// dockCardCount
 /// </summary>
[DataClassField("dockCardCount", false)]
public int dockCardCount;

 /// <summary>
 /// passBonus
 /// </summary>
[DataClassField("passBonus", false)]
public int passBonus;

 /// <summary>
 /// countdown
 /// </summary>
[DataClassField("countdown", false)]
public int countdown;

 /// <summary>
 /// plusTime
 /// </summary>
[DataClassField("plusTime", false)]
public int plusTime;

 /// <summary>
 /// plusTimePrice
 /// </summary>
[DataClassField("plusTimePrice", false)]
public int[] plusTimePrice;

 /// <summary>
 /// lv30dropOutList
 /// </summary>
[DataClassField("lv30dropOutList", false)]
public int[] lv30dropOutList;

 /// <summary>
 /// lv50dropOutList
 /// </summary>
[DataClassField("lv50dropOutList", false)]
public int[] lv50dropOutList;

 /// <summary>
 /// lv70dropOutList
 /// </summary>
[DataClassField("lv70dropOutList", false)]
public int[] lv70dropOutList;

 /// <summary>
 /// lv90dropOutList
 /// </summary>
[DataClassField("lv90dropOutList", false)]
public int[] lv90dropOutList;

 /// <summary>
 /// lv110dropOutList
 /// </summary>
[DataClassField("lv110dropOutList", false)]
public int[] lv110dropOutList;

}
