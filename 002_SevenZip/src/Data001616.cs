/*
 * Declares Data001616, a field-only record bound to a JSON file path, with four int fields and one
 * string, each tagged by a key string and false.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data001616.json")]
public class Data001616
{
	[DataClassField("dialogueID", false)]
	public int dialogueID;
	[DataClassField("roleID", false)]
	public int roleID;
	[DataClassField("contentID", false)]
	public int contentID;
	[DataClassField("content", false)]
	public string content;
	[DataClassField("portraitSide", false)]
	public int portraitSide;
}
