/*
 * Declares Data001515, a field-only record bound to a JSON file path with key-tagged fields. Its
 * lists come as int arrays declared side by side, dropOutItemIDs with dropOutItemNumber and
 * dropOutHeroIDs with dropOutHeroColour, and nothing here keeps their lengths equal.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data001515.json")]
public class Data001515
{
	[DataClassField("dropOutID", false)]
	public int dropOutID;
	[DataClassField("dropOutDescription", false)]
	public string dropOutDescription;
	[DataClassField("dropOutType", false)]
	public int dropOutType;
	[DataClassField("dropOutMix", false)]
	public int dropOutMix;
	[DataClassField("dropOutMax", false)]
	public int dropOutMax;
	[DataClassField("dropOutItemIDs", false)]
	public int [] dropOutItemIDs;
	[DataClassField("dropOutItemNumber", false)]
	public int [] dropOutItemNumber;
	[DataClassField("dropOutHeroIDs", false)]
	public int [] dropOutHeroIDs;
	[DataClassField("dropOutHeroColour", false)]
	public int [] dropOutHeroColour;
}
