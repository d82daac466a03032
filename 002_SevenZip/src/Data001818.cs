/*
 * Declares Data001818, a field-only record bound to a JSON file path, holding two ints plus
 * costItemID and costItemNumber, which are independent int arrays.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data001818.json")]
public class Data001818
{
	[DataClassField("skillLevel", false)]
	public int skillLevel;
	[DataClassField("goldCost", false)]
	public int goldCost;
	[DataClassField("costItemID", false)]
	public int [] costItemID;
	[DataClassField("costItemNumber", false)]
	public int [] costItemNumber;
}
