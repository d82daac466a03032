/*
 * Declares plain row classes whose public fields hold ints, floats, strings and int or string
 * arrays, with no methods or checks of their own. Each class carries a DataClass attribute naming
 * a JSON file under Assets/Package/Editor/JsonFiles whose digits repeat the class name's digits,
 * e.g. Data008181 names data008181.json. Each field carries a DataClassField attribute whose
 * string differs from the field name at most in the case of its first letter, such as "ID" on iD,
 * and every one passes false as its second argument. No class refers to another type, so links
 * between rows, like runeID or dropRuneID, are plain ints.
 */
using System;

/// <summary>
/// Row with two int ids, a name string, an int giftType and giftContent as a string array; entries
/// in giftContent stay text, since nothing here converts them.
/// </summary>
[DataClass ("Assets/Package/Editor/JsonFiles/data008181.json")]
public class Data008181
{
	[DataClassField("ID", false)]
	public int iD;
	[DataClassField("giftName", false)]
	public string giftName;
	[DataClassField("giftType", false)]
	public int giftType;
	[DataClassField("giftContent", false)]
	public string[] giftContent;
	[DataClassField("giftNameID", false)]
	public int giftNameID;
}


/// <summary>
/// This row has no ID field; quality comes first, and the star values are four separate ints, star0
/// to star3, rather than one array, so a fifth star value would need a new field and attribute.
/// </summary>
[DataClass ("Assets/Package/Editor/JsonFiles/data008282.json")]
public class Data008282
{
	[DataClassField("quality", false)]
	public int quality;
	[DataClassField("star0", false)]
	public int star0;
	[DataClassField("star1", false)]
	public int star1;
	[DataClassField("star2", false)]
	public int star2;
	[DataClassField("star3", false)]
	public int star3;
}


/// <summary>
/// Name and description each come as a string plus its own int id, runeSkillList is an int array,
/// and runeHeroID, runelevel and runeType are single ints.
/// </summary>
[DataClass ("Assets/Package/Editor/JsonFiles/data008383.json")]
public class Data008383
{
	[DataClassField("RuneID", false)]
	public int runeID;
	[DataClassField("RuneName", false)]
	public string runeName;
	[DataClassField("RuneNameID", false)]
	public int runeNameID;
	[DataClassField("RuneDescription", false)]
	public string runeDescription;
	[DataClassField("RuneDescriptionID", false)]
	public int runeDescriptionID;
	[DataClassField("RuneHeroID", false)]
	public int runeHeroID;
	[DataClassField("RuneSkillList", false)]
	public int[] runeSkillList;
	/// <summary>
	/// The key "Runelevel" has a lower-case l after Rune, so by the first-letter rule the field is
	/// runelevel rather than runeLevel.
	/// </summary>
	[DataClassField("Runelevel", false)]
	public int runelevel;
	[DataClassField("RuneType", false)]
	public int runeType;
}


/// <summary>
/// isBrodcast, drawChance and rewardAmount are single ints; isBrodcast is declared int, not bool,
/// so it can hold values other than 0 and 1.
/// </summary>
[DataClass ("Assets/Package/Editor/JsonFiles/data008484.json")]
public class Data008484
{
	[DataClassField("ID", false)]
	public int iD;
	[DataClassField("guildLv", false)]
	public int guildLv;
	[DataClassField("lotteryId", false)]
	public int lotteryId;
	[DataClassField("itemName", false)]
	public string itemName;
	[DataClassField("resource", false)]
	public string resource;
	[DataClassField("isBrodcast", false)]
	public int isBrodcast;
	/// <summary>
	/// drawChance is an int, so it holds whole numbers only; a fractional chance such as 12.5 has
	/// no exact place in this field.
	/// </summary>
	[DataClassField("drawChance", false)]
	public int drawChance;
	[DataClassField("rewardAmount", false)]
	public int rewardAmount;
}


/// <summary>
/// itemID sits beside a separate ID, so a row has two int identifiers, plus stackNumber as one int
/// and the name given both as a string and as itemNameID.
/// </summary>
[DataClass ("Assets/Package/Editor/JsonFiles/data008585.json")]
public class Data008585
{
	[DataClassField("ID", false)]
	public int iD;
	[DataClassField("itemID", false)]
	public int itemID;
	[DataClassField("itemName", false)]
	public string itemName;
	[DataClassField("stackNumber", false)]
	public int stackNumber;
	[DataClassField("itemNameID", false)]
	public int itemNameID;
}


/// <summary>
/// No ID field here; failNum is the first int, and the int array stageBuff is paired with one
/// description string and one description id for the whole array.
/// </summary>
[DataClass ("Assets/Package/Editor/JsonFiles/data008686.json")]
public class Data008686
{
	[DataClassField("failNum", false)]
	public int failNum;
	[DataClassField("stageDescription", false)]
	public string stageDescription;
	[DataClassField("stageBuff", false)]
	public int[] stageBuff;
	[DataClassField("stageBuffDescription", false)]
	public string stageBuffDescription;
	[DataClassField("stageBuffDescriptionID", false)]
	public int stageBuffDescriptionID;
}


/// <summary>
/// Three stages are written out as separate fields instead of a nested type: each has a hero list,
/// rate, drop id and drop probability array, plus a dialogue list declared after all three, giving
/// sixteen fields with chapterID; a fourth stage would need five more fields and keys.
/// </summary>
[DataClass ("Assets/Package/Editor/JsonFiles/data008787.json")]
public class Data008787
{
	[DataClassField("chapterID", false)]
	public int chapterID;
	/// <summary>
	/// The four arrays of a stage are independent fields; nothing here makes stage1HeroList and
	/// stage1Rate, or stage1DropID and stage1DropProbability, the same length, so any pairing by
	/// index rests on the JSON contents.
	/// </summary>
	[DataClassField("stage1HeroList", false)]
	public int[] stage1HeroList;
	[DataClassField("stage1Rate", false)]
	public int[] stage1Rate;
	[DataClassField("stage1DropID", false)]
	public int[] stage1DropID;
	[DataClassField("stage1DropProbability", false)]
	public int[] stage1DropProbability;
	[DataClassField("stage2HeroList", false)]
	public int[] stage2HeroList;
	[DataClassField("stage2Rate", false)]
	public int[] stage2Rate;
	[DataClassField("stage2DropID", false)]
	public int[] stage2DropID;
	[DataClassField("stage2DropProbability", false)]
	public int[] stage2DropProbability;
	[DataClassField("stage3HeroList", false)]
	public int[] stage3HeroList;
	[DataClassField("stage3Rate", false)]
	public int[] stage3Rate;
	[DataClassField("stage3DropID", false)]
	public int[] stage3DropID;
	[DataClassField("stage3DropProbability", false)]
	public int[] stage3DropProbability;
	[DataClassField("stage1AdditionDialogueList", false)]
	public int[] stage1AdditionDialogueList;
	[DataClassField("stage2AdditionDialogueList", false)]
	public int[] stage2AdditionDialogueList;
	[DataClassField("stage3AdditionDialogueList", false)]
	public int[] stage3AdditionDialogueList;
}


/// <summary>
/// dropRuneID and runeID are both plain ints next to guildLevel; neither is typed as a reference to
/// another row class.
/// </summary>
[DataClass ("Assets/Package/Editor/JsonFiles/data008888.json")]
public class Data008888
{
	[DataClassField("ID", false)]
	public int iD;
	[DataClassField("dropRuneID", false)]
	public int dropRuneID;
	[DataClassField("guildLevel", false)]
	public int guildLevel;
	[DataClassField("runeID", false)]
	public int runeID;
}


/// <summary>
/// The key "techlNameID" is kept letter for letter in the field techlNameID; techArea is the only
/// array, beside the unlock and max levels as single ints.
/// </summary>
[DataClass ("Assets/Package/Editor/JsonFiles/data008989.json")]
public class Data008989
{
	[DataClassField("ID", false)]
	public int iD;
	[DataClassField("techPrototype", false)]
	public int techPrototype;
	[DataClassField("techName", false)]
	public string techName;
	[DataClassField("techlNameID", false)]
	public int techlNameID;
	[DataClassField("techIcon", false)]
	public string techIcon;
	[DataClassField("techUnlockLevel", false)]
	public int techUnlockLevel;
	[DataClassField("techMaxLevel", false)]
	public int techMaxLevel;
	[DataClassField("techArea", false)]
	public int[] techArea;
}


/// <summary>
/// sharePlatform and shareType are ints; the share text is given both as a string and as
/// shareTextID.
/// </summary>
[DataClass ("Assets/Package/Editor/JsonFiles/data009090.json")]
public class Data009090
{
	[DataClassField("ID", false)]
	public int iD;
	[DataClassField("sharePlatform", false)]
	public int sharePlatform;
	[DataClassField("shareType", false)]
	public int shareType;
	[DataClassField("shareText", false)]
	public string shareText;
	[DataClassField("shareTextID", false)]
	public int shareTextID;
}


/// <summary>
/// Every key here starts with a capital, so each field lower-cases only that letter; expireDate
/// stays a string, and no date type or parsing is applied in this class.
/// </summary>
[DataClass ("Assets/Package/Editor/JsonFiles/data009191.json")]
public class Data009191
{
	[DataClassField("InvitationCodeID", false)]
	public int invitationCodeID;
	[DataClassField("InvitationRemark", false)]
	public string invitationRemark;
	[DataClassField("InvitationCodeReward", false)]
	public string[] invitationCodeReward;
	[DataClassField("PlatformID", false)]
	public int platformID;
	[DataClassField("GameServeID", false)]
	public int gameServeID;
	[DataClassField("ExpireDate", false)]
	public string expireDate;
}


/// <summary>
/// onlineTimeReward is a string array, declared the same way as giftContent and
/// invitationCodeReward above, while onlineTime is a single int.
/// </summary>
[DataClass ("Assets/Package/Editor/JsonFiles/data009292.json")]
public class Data009292
{
	[DataClassField("OnlineTimeID", false)]
	public int onlineTimeID;
	[DataClassField("OnlineTimeName", false)]
	public string onlineTimeName;
	[DataClassField("OnlineTimeNameID", false)]
	public int onlineTimeNameID;
	[DataClassField("OnlineTime", false)]
	public int onlineTime;
	[DataClassField("OnlineTimeReward", false)]
	public string[] onlineTimeReward;
}


/// <summary>
/// dockCost is a string array but plusTimePrice an int array; the five drop-out arrays carry level
/// numbers in their keys, lv30 to lv110 in steps of 20, so another level tier needs another field.
/// </summary>
[DataClass ("Assets/Package/Editor/JsonFiles/data009393.json")]
public class Data009393
{
	[DataClassField("dockID", false)]
	public int dockID;
	[DataClassField("dockName", false)]
	public string dockName;
	[DataClassField("dockNameID", false)]
	public int dockNameID;
	[DataClassField("vipEnter", false)]
	public int vipEnter;
	[DataClassField("dockCost", false)]
	public string[] dockCost;
	[DataClassField("dockBuy", false)]
	public int dockBuy;
	[DataClassField("dockCardCount", false)]
	public int dockCardCount;
	[DataClassField("passBonus", false)]
	public int passBonus;
	[DataClassField("countdown", false)]
	public int countdown;
	[DataClassField("plusTime", false)]
	public int plusTime;
	[DataClassField("plusTimePrice", false)]
	public int[] plusTimePrice;
	[DataClassField("lv30dropOutList", false)]
	public int[] lv30dropOutList;
	[DataClassField("lv50dropOutList", false)]
	public int[] lv50dropOutList;
	[DataClassField("lv70dropOutList", false)]
	public int[] lv70dropOutList;
	[DataClassField("lv90dropOutList", false)]
	public int[] lv90dropOutList;
	[DataClassField("lv110dropOutList", false)]
	public int[] lv110dropOutList;
}


/// <summary>
/// beginTime and overTime are ints, whereas the next row keeps its start time as a string;
/// chapterType is the only array and "Description" the only capitalised key.
/// </summary>
[DataClass ("Assets/Package/Editor/JsonFiles/data009494.json")]
public class Data009494
{
	[DataClassField("activityID", false)]
	public int activityID;
	[DataClassField("beginTime", false)]
	public int beginTime;
	[DataClassField("overTime", false)]
	public int overTime;
	[DataClassField("chapterType", false)]
	public int[] chapterType;
	[DataClassField("dropoutDouble", false)]
	public int dropoutDouble;
	[DataClassField("Description", false)]
	public string description;
	[DataClassField("theActivityType", false)]
	public int theActivityType;
}


/// <summary>
/// ifShow is declared int, not bool, beside the int advertSort and the strings advertPicture and
/// advertConnect.
/// </summary>
[DataClass ("Assets/Package/Editor/JsonFiles/data009595.json")]
public class Data009595
{
	[DataClassField("advertID", false)]
	public int advertID;
	[DataClassField("advertPicture", false)]
	public string advertPicture;
	[DataClassField("advertType", false)]
	public int advertType;
	[DataClassField("advertConnect", false)]
	public string advertConnect;
	[DataClassField("advertSort", false)]
	public int advertSort;
	[DataClassField("ifShow", false)]
	public int ifShow;
}


/// <summary>
/// activitiesStartTime is a string and activitiesDuration an int, so no end time is stored;
/// imagesId is a string although the other ids here are ints.
/// </summary>
[DataClass ("Assets/Package/Editor/JsonFiles/data009696.json")]
public class Data009696
{
	[DataClassField("activitiesId", false)]
	public int activitiesId;
	[DataClassField("activitiesName", false)]
	public string activitiesName;
	[DataClassField("giftType", false)]
	public int giftType;
	[DataClassField("activitiesState", false)]
	public int activitiesState;
	[DataClassField("heroId", false)]
	public int heroId;
	[DataClassField("activitiesContent", false)]
	public int[] activitiesContent;
	[DataClassField("theActivityType", false)]
	public int theActivityType;
	[DataClassField("activitiesStartTime", false)]
	public string activitiesStartTime;
	[DataClassField("activitiesDuration", false)]
	public int activitiesDuration;
	[DataClassField("avatarIndex", false)]
	public int avatarIndex;
	[DataClassField("sortIndex", false)]
	public int sortIndex;
	[DataClassField("activitiesNameID", false)]
	public int activitiesNameID;
	[DataClassField("imagesId", false)]
	public string imagesId;
}


/// <summary>
/// Of the twenty-five numbered parameters, 1 to 4 and 8 to 19 are int while 5 to 7 and 20 to 25 are
/// float, so only the float ones can hold a fraction such as 0.5.
/// </summary>
[DataClass ("Assets/Package/Editor/JsonFiles/data009797.json")]
public class Data009797
{
	[DataClassField("ID", false)]
	public int iD;
	/// <summary>
	/// Only this key is written "Parameter1" with a capital P; the field still lower-cases it to
	/// parameter1.
	/// </summary>
	[DataClassField("Parameter1", false)]
	public int parameter1;
	[DataClassField("parameter2", false)]
	public int parameter2;
	[DataClassField("parameter3", false)]
	public int parameter3;
	[DataClassField("parameter4", false)]
	public int parameter4;
	[DataClassField("parameter5", false)]
	public float parameter5;
	[DataClassField("parameter6", false)]
	public float parameter6;
	[DataClassField("parameter7", false)]
	public float parameter7;
	[DataClassField("parameter8", false)]
	public int parameter8;
	[DataClassField("parameter9", false)]
	public int parameter9;
	[DataClassField("parameter10", false)]
	public int parameter10;
	[DataClassField("parameter11", false)]
	public int parameter11;
	[DataClassField("parameter12", false)]
	public int parameter12;
	[DataClassField("parameter13", false)]
	public int parameter13;
	[DataClassField("parameter14", false)]
	public int parameter14;
	[DataClassField("parameter15", false)]
	public int parameter15;
	[DataClassField("parameter16", false)]
	public int parameter16;
	[DataClassField("parameter17", false)]
	public int parameter17;
	[DataClassField("parameter18", false)]
	public int parameter18;
	[DataClassField("parameter19", false)]
	public int parameter19;
	[DataClassField("parameter20", false)]
	public float parameter20;
	[DataClassField("parameter21", false)]
	public float parameter21;
	[DataClassField("parameter22", false)]
	public float parameter22;
	[DataClassField("parameter23", false)]
	public float parameter23;
	[DataClassField("parameter24", false)]
	public float parameter24;
	[DataClassField("parameter25", false)]
	public float parameter25;
	/// <summary>
	/// Each of two maps has separate X and Y int arrays; nothing here makes an X array and its Y
	/// array equal in length.
	/// </summary>
	[DataClassField("coordXmap1", false)]
	public int[] coordXmap1;
	[DataClassField("coordYmap1", false)]
	public int[] coordYmap1;
	[DataClassField("coordXmap2", false)]
	public int[] coordXmap2;
	[DataClassField("coordYmap2", false)]
	public int[] coordYmap2;
}


[DataClass ("Assets/Package/Editor/JsonFiles/data009898.json")]
public class Data009898
{
	[DataClassField("ID", false)]
	public int iD;
	[DataClassField("guildLevel", false)]
	public int guildLevel;
	[DataClassField("bossHoldNumber", false)]
	public int bossHoldNumber;
	[DataClassField("bossRefreshTime", false)]
	public int[] bossRefreshTime;
	[DataClassField("bossList", false)]
	public int[] bossList;
	[DataClassField("bossRefreshCostGold", false)]
	public int bossRefreshCostGold;
}


/// <summary>
/// defenceBossList holds one int, not an array, while bossBuffList, bGType, personageItem and
/// personageItemNumber are int arrays; maxDamageFactor is the only float.
/// </summary>
[DataClass ("Assets/Package/Editor/JsonFiles/data009999.json")]
public class Data009999
{
	[DataClassField("bossID", false)]
	public int bossID;
	[DataClassField("energyCost", false)]
	public int energyCost;
	[DataClassField("timeCost", false)]
	public int timeCost;
	[DataClassField("timeDiamond", false)]
	public int timeDiamond;
	[DataClassField("defenceBossList", false)]
	public int defenceBossList;
	[DataClassField("bossBuffList", false)]
	public int[] bossBuffList;
	[DataClassField("bossName", false)]
	public string bossName;
	[DataClassField("bossNameID", false)]
	public int bossNameID;
	/// <summary>
	/// The key "BGType" lower-cases only its first letter, which gives the field name bGType.
	/// </summary>
	[DataClassField("BGType", false)]
	public int[] bGType;
	[DataClassField("personageGold", false)]
	public int personageGold;
	[DataClassField("personageDiamond", false)]
	public int personageDiamond;
	[DataClassField("personageGuildContribution", false)]
	public int personageGuildContribution;
	/// <summary>
	/// personageItem and personageItemNumber are two independent arrays; their lengths are not tied
	/// together here.
	/// </summary>
	[DataClassField("personageItem", false)]
	public int[] personageItem;
	[DataClassField("personageItemNumber", false)]
	public int[] personageItemNumber;
	[DataClassField("finalKillDouble", false)]
	public int finalKillDouble;
	[DataClassField("collectivityGuildReward", false)]
	public string[] collectivityGuildReward;
	[DataClassField("collectivityGuildRewardGold", false)]
	public int collectivityGuildRewardGold;
	[DataClassField("bossHP", false)]
	public int bossHP;
	[DataClassField("challengeCostFund", false)]
	public int challengeCostFund;
	[DataClassField("challengeCostItem", false)]
	public string challengeCostItem;
	[DataClassField("maxDamageFactor", false)]
	public float maxDamageFactor;
}
