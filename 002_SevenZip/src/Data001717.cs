/*
 * Declares Data001717, a field-only record bound to a JSON file path, with two int and two string
 * fields, each tagged by a key string and false.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data001717.json")]
public class Data001717
{
	[DataClassField("textID", false)]
	public int textID;
	[DataClassField("textTypeID", false)]
	public int textTypeID;
	[DataClassField("textTypeDescription", false)]
	public string textTypeDescription;
	[DataClassField("textDescription", false)]
	public string textDescription;
}
