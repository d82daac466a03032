/*
 * Declares Data000505, a small field-only record tied by its class attribute to a JSON file path.
 * Each field carries a key string and false, and relativeAttributeFactor and loopInterval are its
 * only float fields.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data000505.json")]
public class Data000505
{
	[DataClassField("buffEffectID", false)]
	public int buffEffectID;
	[DataClassField("effectType", false)]
	public int effectType;
	[DataClassField("effectValue", false)]
	public int effectValue;
	[DataClassField("relativeAttributeID", false)]
	public int relativeAttributeID;
	[DataClassField("relativeAttributeFactor", false)]
	public float relativeAttributeFactor;
	[DataClassField("effectSource", false)]
	public int effectSource;
	[DataClassField("loopInterval", false)]
	public float loopInterval;
}
