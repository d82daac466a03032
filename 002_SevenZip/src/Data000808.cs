/*
 * Declares Data000808, a field-only record bound to a JSON file path, with six fields each tagged
 * by a key string and false: four ints and two strings.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data000808.json")]
public class Data000808
{
	[DataClassField("attributeID", false)]
	public int attributeID;
	[DataClassField("attributeName", false)]
	public string attributeName;
	[DataClassField("attributeNameID", false)]
	public int attributeNameID;
	[DataClassField("attributeType", false)]
	public int attributeType;
	[DataClassField("attributeDescription", false)]
	public string attributeDescription;
	[DataClassField("attributeDescriptionID", false)]
	public int attributeDescriptionID;
}
