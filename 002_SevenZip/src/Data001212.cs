/*
 * Declares Data001212, a field-only record bound to a JSON file path, with each field tagged by a
 * key string and false. Apart from chapterID, bossChapterID and beforeLevelID, which are int
 * arrays, it holds ints and two strings.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data001212.json")]
public class Data001212
{
	[DataClassField("levelID", false)]
	public int levelID;
	[DataClassField("chapterNumber", false)]
	public int chapterNumber;
	[DataClassField("chapterID", false)]
	public int [] chapterID;
	[DataClassField("bossChapterID", false)]
	public int [] bossChapterID;
	[DataClassField("levelPicture", false)]
	public string levelPicture;
	[DataClassField("setMap", false)]
	public int setMap;
	[DataClassField("heroID", false)]
	public int heroID;
	[DataClassField("beforeLevelID", false)]
	public int [] beforeLevelID;
	/// <summary>
	/// coordX, coordY, iconX and iconY are ints, so any position stored here is a whole number.
	/// </summary>
	[DataClassField("coordX", false)]
	public int coordX;
	[DataClassField("coordY", false)]
	public int coordY;
	[DataClassField("levelName", false)]
	public string levelName;
	[DataClassField("levelNameID", false)]
	public int levelNameID;
	[DataClassField("nextLevelID", false)]
	public int nextLevelID;
	[DataClassField("iconX", false)]
	public int iconX;
	[DataClassField("iconY", false)]
	public int iconY;
	[DataClassField("levelOpenLevel", false)]
	public int levelOpenLevel;
}
