/*
 * Declares Data000404, a field-only record bound by its class attribute to a JSON file path, with
 * each field tagged by a key string and false. It holds ints, two strings, one float and three int
 * arrays.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data000404.json")]
public class Data000404
{
	[DataClassField("buffID", false)]
	public int buffID;
	[DataClassField("buffName", false)]
	public string buffName;
	[DataClassField("buffDescription", false)]
	public string buffDescription;
	[DataClassField("buffLevel", false)]
	public int buffLevel;
	[DataClassField("buffType", false)]
	public int buffType;
	[DataClassField("conflictID", false)]
	public int conflictID;
	/// <summary>
	/// openedSigns, buffEffectIDs and openedImmuneSigns are independent int arrays that stay null
	/// if never assigned.
	/// </summary>
	[DataClassField("openedSigns", false)]
	public int [] openedSigns;
	[DataClassField("buffEffectIDs", false)]
	public int [] buffEffectIDs;
	[DataClassField("persistTime", false)]
	public float persistTime;
	[DataClassField("consumeType", false)]
	public int consumeType;
	[DataClassField("consumableValue", false)]
	public int consumableValue;
	[DataClassField("nestificationType", false)]
	public int nestificationType;
	[DataClassField("nestificationLimit", false)]
	public int nestificationLimit;
	[DataClassField("openedImmuneSigns", false)]
	public int [] openedImmuneSigns;
	[DataClassField("buffPrefab", false)]
	public int buffPrefab;
	[DataClassField("buffPrototypeID", false)]
	public int buffPrototypeID;
}
