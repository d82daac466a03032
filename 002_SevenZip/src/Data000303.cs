/*
 * Declares Data000303, a field-only record whose class attribute points at a JSON file path and
 * whose fields each carry a key string and false. Most fields are ints, relativeAttributeFactor
 * and delay are floats, and description and effectFloatText are strings.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data000303.json")]
public class Data000303
{
	[DataClassField("effectID", false)]
	public int effectID;
	[DataClassField("description", false)]
	public string description;
	[DataClassField("effectTarget", false)]
	public int effectTarget;
	[DataClassField("type", false)]
	public int type;
	[DataClassField("effectValue", false)]
	public int effectValue;
	[DataClassField("relativeAttributeID", false)]
	public int relativeAttributeID;
	/// <summary>
	/// relativeAttributeFactor is a float while effectValue is an int, so arithmetic combining them
	/// yields a float.
	/// </summary>
	[DataClassField("relativeAttributeFactor", false)]
	public float relativeAttributeFactor;
	[DataClassField("effectAttributeSource", false)]
	public int effectAttributeSource;
	[DataClassField("delay", false)]
	public float delay;
	[DataClassField("activeType", false)]
	public int activeType;
	[DataClassField("activeValue", false)]
	public int activeValue;
	[DataClassField("breakChance", false)]
	public int breakChance;
	[DataClassField("effectPrefab", false)]
	public int effectPrefab;
	[DataClassField("effectFloatText", false)]
	public string effectFloatText;
	[DataClassField("effectFloatTextID", false)]
	public int effectFloatTextID;
	[DataClassField("effectFloatColour", false)]
	public int effectFloatColour;
}
