/*
 * Declares Data001010, a field-only record bound by its class attribute to a JSON file path, with
 * each field tagged by a key string and false. Three fields are int arrays, and the rest are ints
 * and strings.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data001010.json")]
public class Data001010
{
	[DataClassField("shopID", false)]
	public int shopID;
	[DataClassField("shopName", false)]
	public string shopName;
	[DataClassField("shopNameIcon", false)]
	public string shopNameIcon;
	[DataClassField("shopDescription", false)]
	public string shopDescription;
	[DataClassField("shopDescriptionID", false)]
	public int shopDescriptionID;
	[DataClassField("shopList", false)]
	public int [] shopList;
	[DataClassField("shopNumber", false)]
	public int shopNumber;
	[DataClassField("dialogueID", false)]
	public int [] dialogueID;
	[DataClassField("refreshTime", false)]
	public int [] refreshTime;
	/// <summary>
	/// moneyType is a single int here, unlike the int array of the same name in Data000909, so the
	/// two cannot be read the same way.
	/// </summary>
	[DataClassField("moneyType", false)]
	public int moneyType;
	[DataClassField("refreshMoneyNumber", false)]
	public int refreshMoneyNumber;
	[DataClassField("openVipLevel", false)]
	public int openVipLevel;
	[DataClassField("openPalyerLevel", false)]
	public int openPalyerLevel;
	[DataClassField("openGuildStage", false)]
	public int openGuildStage;
	[DataClassField("openProbability", false)]
	public int openProbability;
	[DataClassField("vipLevel", false)]
	public int vipLevel;
	[DataClassField("shopNameID", false)]
	public int shopNameID;
}
