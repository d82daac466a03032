/*
 * Declares Data000909, a field-only record bound to a JSON file path. moneyType and moneyNumber
 * are separate int arrays, and nothing here keeps their lengths equal.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data000909.json")]
public class Data000909
{
	[DataClassField("goodsID", false)]
	public int goodsID;
	[DataClassField("goodsDescription", false)]
	public string goodsDescription;
	[DataClassField("itemID", false)]
	public int itemID;
	[DataClassField("pileNumber", false)]
	public int pileNumber;
	[DataClassField("moneyType", false)]
	public int [] moneyType;
	[DataClassField("moneyNumber", false)]
	public int [] moneyNumber;
	[DataClassField("goodsDescriptionID", false)]
	public int goodsDescriptionID;
}
