/*
 * Declares Data002020, a field-only record bound to a JSON file path with key-tagged fields. It
 * holds six ints plus returnItem and returnNumber, two independent int arrays whose lengths
 * nothing here keeps equal.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data002020.json")]
public class Data002020
{
	[DataClassField("heroQuality", false)]
	public int heroQuality;
	[DataClassField("goldCost", false)]
	public int goldCost;
	[DataClassField("returnItem", false)]
	public int [] returnItem;
	[DataClassField("returnNumber", false)]
	public int [] returnNumber;
	[DataClassField("maxLifeUp", false)]
	public int maxLifeUp;
	[DataClassField("attackUp", false)]
	public int attackUp;
	[DataClassField("magicPowerUp", false)]
	public int magicPowerUp;
	[DataClassField("physicalArmorUp", false)]
	public int physicalArmorUp;
}
