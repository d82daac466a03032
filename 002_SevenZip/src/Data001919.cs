/*
 * Declares Data001919, a field-only record bound to a JSON file path with key-tagged fields. It
 * holds four ints plus costItemIDs and costItemNumber, independent int arrays that stay null if
 * unassigned.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data001919.json")]
public class Data001919
{
	[DataClassField("heroColour", false)]
	public int heroColour;
	[DataClassField("goldCost", false)]
	public int goldCost;
	[DataClassField("debrisCost", false)]
	public int debrisCost;
	[DataClassField("costItemIDs", false)]
	public int [] costItemIDs;
	[DataClassField("costItemNumber", false)]
	public int [] costItemNumber;
	[DataClassField("allPowerDebrisID", false)]
	public int allPowerDebrisID;
}
