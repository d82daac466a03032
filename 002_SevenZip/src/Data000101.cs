/*
 * Declares Data000101, a record type with no methods whose only content is public fields and the
 * attributes on them. The class attribute names a JSON file path under an Editor folder. Each
 * field's attribute names a key string and passes false as its second argument, as every field in
 * this file does. Values are ints, floats, strings and int arrays, and any field left unassigned
 * keeps the C# default of 0, 0f or null.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data000101.json")]
public class Data000101
{
	[DataClassField("heroID", false)]
	public int heroID;
	[DataClassField("heroName", false)]
	public string heroName;
	[DataClassField("heroNameID", false)]
	public int heroNameID;
	[DataClassField("heroDescription", false)]
	public string heroDescription;
	[DataClassField("heroDescriptionID", false)]
	public int heroDescriptionID;
	[DataClassField("maxHp", false)]
	public int maxHp;
	[DataClassField("physicalAttack", false)]
	public int physicalAttack;
	[DataClassField("magicalAttack", false)]
	public int magicalAttack;
	[DataClassField("physicalDefense", false)]
	public int physicalDefense;
	[DataClassField("magicalDefense", false)]
	public int magicalDefense;
	/// <summary>
	/// The key string starts with a capital P while the field name starts lowercase. The attribute
	/// keeps the key exactly as written, so renaming the field does not change the key.
	/// </summary>
	[DataClassField("PhysicalActCritRate", false)]
	public int physicalActCritRate;
	[DataClassField("magicalActCriRate", false)]
	public int magicalActCriRate;
	[DataClassField("recoverMp", false)]
	public int recoverMp;
	[DataClassField("recoverHp", false)]
	public int recoverHp;
	[DataClassField("heroNumber", false)]
	public int heroNumber;
	/// <summary>
	/// attackDistance is a float while attckInterval and speed are ints, so code reading these
	/// cannot treat them as one numeric type without a conversion.
	/// </summary>
	[DataClassField("attackDistance", false)]
	public float attackDistance;
	[DataClassField("attckInterval", false)]
	public int attckInterval;
	[DataClassField("speed", false)]
	public int speed;
	[DataClassField("maxMp", false)]
	public int maxMp;
	[DataClassField("skill0ID", false)]
	public int skill0ID;
	[DataClassField("skill1ID", false)]
	public int skill1ID;
	[DataClassField("skill2ID", false)]
	public int skill2ID;
	[DataClassField("skill3ID", false)]
	public int skill3ID;
	[DataClassField("skill4ID", false)]
	public int skill4ID;
	[DataClassField("attackDistanceType", false)]
	public int attackDistanceType;
	[DataClassField("heroPosition", false)]
	public int heroPosition;
	[DataClassField("mainAttribute", false)]
	public int mainAttribute;
	/// <summary>
	/// These three values are floats, unlike the int power, agility and intelligence fields that
	/// follow.
	/// </summary>
	[DataClassField("powerDevoValue", false)]
	public float powerDevoValue;
	[DataClassField("agilityDevoValue", false)]
	public float agilityDevoValue;
	[DataClassField("intellDevoValue", false)]
	public float intellDevoValue;
	[DataClassField("power", false)]
	public int power;
	[DataClassField("agility", false)]
	public int agility;
	[DataClassField("intelligence", false)]
	public int intelligence;
	[DataClassField("attackSpeedAddition", false)]
	public int attackSpeedAddition;
	[DataClassField("critRate", false)]
	public int critRate;
	[DataClassField("physicalDefenseStrike", false)]
	public int physicalDefenseStrike;
	[DataClassField("magicalDefenseStrike", false)]
	public int magicalDefenseStrike;
	[DataClassField("dodage", false)]
	public int dodage;
	[DataClassField("suckBlood", false)]
	public int suckBlood;
	[DataClassField("cureEffect", false)]
	public int cureEffect;
	/// <summary>
	/// Each int array field is a separate reference that stays null if never assigned. Nothing in
	/// this class ties one array's length to another's, as with tacitHeroID and tacitNumber, so
	/// code pairing them by index must check both lengths.
	/// </summary>
	[DataClassField("equipmentStrategyIDs", false)]
	public int [] equipmentStrategyIDs;
	[DataClassField("skill1Up", false)]
	public int [] skill1Up;
	[DataClassField("skill2Up", false)]
	public int [] skill2Up;
	[DataClassField("skill3Up", false)]
	public int [] skill3Up;
	[DataClassField("skill4Up", false)]
	public int [] skill4Up;
	[DataClassField("heroDebrisID", false)]
	public int heroDebrisID;
	[DataClassField("tacitHeroID", false)]
	public int [] tacitHeroID;
	[DataClassField("tacitNumber", false)]
	public int [] tacitNumber;
	[DataClassField("heroIcon", false)]
	public string heroIcon;
	[DataClassField("heroModelID", false)]
	public int heroModelID;
	[DataClassField("heroBGpicture", false)]
	public string heroBGpicture;
	[DataClassField("heroRarity", false)]
	public int heroRarity;
	[DataClassField("avatarList", false)]
	public int [] avatarList;
}
