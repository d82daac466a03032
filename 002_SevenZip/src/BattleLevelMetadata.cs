using UnityEngine;

/// <summary>
/// Rows come from the JSON file named in DataClass and are owned by BattleLevelDataStore. Renaming
/// a field is harmless, but changing the DataClassField string breaks the match with the JSON key.
/// chapterID, bossChapterID and beforeLevelID are arrays, while nextLevelID is a single int, so
/// links backward may hold several entries and links forward only one.
/// </summary>
[System.Serializable]
[DataBaseClass(typeof(BattleLevelDataStore))]
[DataClass("Assets/Database/JsonFiles/data001212.json")]
public class BattleLevelMetadata : BaseMetadata
{
 /// <summary>
 /// levelID
 /// </summary>
[DataClassField("levelID", false)]
public int levelID;

 /// <summary>
 /// chapterNumber
 /// </summary>
[DataClassField("chapterNumber", false)]
public int chapterNumber;

 /// <summary>
 /// chapterID
 /// </summary>
[DataClassField("chapterID", false)]
public int[] chapterID;

 /// <summary>
 /// bossChapterID
 /// </summary>
[DataClassField("bossChapterID", false)]
public int[] bossChapterID;

 /// <summary>
 /// levelPicture
 /// </summary>
[DataClassField("levelPicture", false)]
public string levelPicture;

 /// <summary>
 /// setMap
 /// </summary>
[DataClassField("setMap", false)]
public int setMap;

 /// <summary>
 /// heroID
 /// </summary>
[DataClassField("heroID", false)]
public int heroID;

 /// <summary>
 /// beforeLevelID
 /// </summary>
[DataClassField("beforeLevelID", false)]
public int[] beforeLevelID;

 /// <summary>
 /// coordX
 /// </summary>
[DataClassField("coordX", false)]
public int coordX;

 /// <summary>
 /// coordY
 /// </summary>
[DataClassField("coordY", false)]
public int coordY;

 /// <summary>
 /// levelName
 /// </summary>
[DataClassField("levelName", false)]
public string levelName;

 /// <summary>
 /// levelNameID
 /// </summary>
[DataClassField("levelNameID", false)]
public int levelNameID;

 /// <summary>
 /// nextLevelID
 /// </summary>
[DataClassField("nextLevelID", false)]
public int nextLevelID;

 /// <summary>
 /// iconX
 /// </summary>
[DataClassField("iconX", false)]
public int iconX;

 /// <summary>
 /// iconY
 /// </summary>
[DataClassField("iconY", false)]
public int iconY;

 /// <summary>
 /// levelOpenLevel
 /// </summary>
[DataClassField("levelOpenLevel", false)]
public int levelOpenLevel;

}
