/*
 * Declares Data000707, a field-only record tied by its class attribute to a JSON file path, with
 * each field tagged by a key string and false. It carries ints, strings and eight int arrays, each
 * an independent reference.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data000707.json")]
public class Data000707
{
	/// <summary>
	/// The key is the upper-case ID while the field is iD. The attribute keeps the key as written,
	/// so renaming the field does not change it.
	/// </summary>
	[DataClassField("ID", false)]
	public int iD;
	[DataClassField("itemID", false)]
	public int itemID;
	[DataClassField("itemName", false)]
	public string itemName;
	[DataClassField("itemNameID", false)]
	public int itemNameID;
	[DataClassField("itemDescription", false)]
	public string itemDescription;
	[DataClassField("itemDescriptionID", false)]
	public int itemDescriptionID;
	[DataClassField("type", false)]
	public int type;
	[DataClassField("colour", false)]
	public int colour;
	[DataClassField("level", false)]
	public int level;
	[DataClassField("clickFunction", false)]
	public int clickFunction;
	[DataClassField("compoundEquip", false)]
	public int [] compoundEquip;
	[DataClassField("useHero", false)]
	public int [] useHero;
	[DataClassField("useHeroQuality", false)]
	public int [] useHeroQuality;
	[DataClassField("acquireWayID", false)]
	public int [] acquireWayID;
	[DataClassField("upAttributeID", false)]
	public int [] upAttributeID;
	[DataClassField("upAttributeNumber", false)]
	public int [] upAttributeNumber;
	[DataClassField("sagecraftEXP", false)]
	public int sagecraftEXP;
	[DataClassField("useResourceType", false)]
	public int useResourceType;
	[DataClassField("useResourceNumberf", false)]
	public int useResourceNumberf;
	[DataClassField("price", false)]
	public int price;
	[DataClassField("pileLimit", false)]
	public int pileLimit;
	[DataClassField("time", false)]
	public int time;
	[DataClassField("idCompound", false)]
	public int idCompound;
	/// <summary>
	/// compoundIDs and compoundNumber are separate arrays with no length link in this class, so
	/// code that pairs them by index needs to check both lengths.
	/// </summary>
	[DataClassField("compoundIDs", false)]
	public int [] compoundIDs;
	[DataClassField("compoundNumber", false)]
	public int [] compoundNumber;
	[DataClassField("compoundCostGold", false)]
	public int compoundCostGold;
	[DataClassField("itemIcon", false)]
	public string itemIcon;
}
