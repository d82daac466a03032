using UnityEngine;

/// <summary>
/// Rows load from the JSON file in DataClass into FunctionDataStore. openLevel, needTaskID and
/// needLevelID are independent int keys, and nothing here combines them.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data004848.json")]
[DataBaseClass(typeof(FunctionDataStore))]
public class FunctionMetadata : BaseMetadata
{
 /// <summary>
 /// uiID
 /// </summary>
[DataClassField("uiID", false)]
public int uiID;

 /// <summary>
 /// uiName
 /// </summary>
[DataClassField("uiName", false)]
public string uiName;

 /// <summary>
 /// uiDescription
 /// </summary>
[DataClassField("uiDescription", false)]
public string uiDescription;

 /// <summary>
 /// openLevel
 /// </summary>
[DataClassField("openLevel", false)]
public int openLevel;

 /// <summary>
 /// needTaskID
 /// </summary>
[DataClassField("needTaskID", false)]
public int needTaskID;

 /// <summary>
 /// needLevelID
 /// </summary>
[DataClassField("needLevelID", false)]
public int needLevelID;

 /// <summary>
 /// enterType
 /// </summary>
[DataClassField("enterType", false)]
public int enterType;

 /// <summary>
 /// uiType
 /// </summary>
[DataClassField("uiType", false)]
public int uiType;

 /// <summary>
 /// linkPicture
 /// </summary>
[DataClassField("linkPicture", false)]
public string linkPicture;

 /// <summary>
 /// uiNameID
 /// </summary>
[DataClassField("uiNameID", false)]
public int uiNameID;

}
