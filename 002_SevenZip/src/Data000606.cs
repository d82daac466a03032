/*
 * Declares Data000606, a field-only record bound to a JSON file path that holds one string and
 * seven int fields. Six of the ints, equipment1ID to equipment6ID, are separate numbered fields
 * rather than one array, so code must name each slot explicitly.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data000606.json")]
public class Data000606
{
	[DataClassField("equipmentID", false)]
	public int equipmentID;
	[DataClassField("describe", false)]
	public string describe;
	[DataClassField("equipment1ID", false)]
	public int equipment1ID;
	[DataClassField("equipment2ID", false)]
	public int equipment2ID;
	[DataClassField("equipment3ID", false)]
	public int equipment3ID;
	[DataClassField("equipment4ID", false)]
	public int equipment4ID;
	[DataClassField("equipment5ID", false)]
	public int equipment5ID;
	[DataClassField("equipment6ID", false)]
	public int equipment6ID;
}
