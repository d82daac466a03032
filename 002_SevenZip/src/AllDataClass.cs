
/// <summary>
/// Declares plain record types, one per JSON path under Assets/Package/Editor/JsonFiles, each
/// tagged with a DataClass attribute naming that path. Every public field carries a DataClassField
/// attribute whose first argument is a key string and whose second argument is false throughout.
/// The classes hold no methods or logic, so whatever code reads these attributes is what fills
/// them. No class references another type. Names such as scenePathID, heroID, strikeNumber and
/// messageID appear in several classes, but nothing here joins them. With no initializers, arrays
/// and strings start as null and numbers start at zero until assigned.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data004949.json")]public class Data004949 {
	[DataClassField("crusadeLevelID", false)]public int crusadeLevelID;
	[DataClassField("beforeLevelID", false)]public int beforeLevelID;
	[DataClassField("nextLevelID", false)]public int nextLevelID;
	[DataClassField("difficultyFactor", false)]public int difficultyFactor;
	[DataClassField("goldRewardBase", false)]public int goldRewardBase;
	[DataClassField("expRewardBase", false)]public int expRewardBase;
	[DataClassField("heroExpRewardBase", false)]public int heroExpRewardBase;
	/// <summary>
	/// bonusDropID and bonusDropProbability are two independent arrays. Nothing here checks that
	/// their lengths match, so code that walks them by a shared index must guard against a length
	/// mismatch and against either one being null.
	/// </summary>
	[DataClassField("bonusDropID", false)]public int[] bonusDropID;
	[DataClassField("bonusDropProbability", false)]public int[] bonusDropProbability;
	[DataClassField("iconX", false)]public int iconX;
	[DataClassField("iconY", false)]public int iconY;
	[DataClassField("bonusX", false)]public int bonusX;
	[DataClassField("bonusY", false)]public int bonusY;
	/// <summary>
	/// The class keeps both a string and an int under the bonusDescription name. Nothing in it
	/// picks one over the other, so a reader decides which one to show.
	/// </summary>
	[DataClassField("bonusDescription", false)]public string bonusDescription;
	/// <summary>
	/// bonusColour is a bare int. No range or format is enforced here.
	/// </summary>
	[DataClassField("bonusColour", false)]public int bonusColour;
	[DataClassField("bonusDescriptionID", false)]public int bonusDescriptionID;
}
/// <summary>
/// Holds three fields. Its scenePathID name also appears in Data005353, but the type system does
/// not link the two.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data005050.json")]public class Data005050 {
	[DataClassField("scenePathID", false)]public int scenePathID;
	[DataClassField("sceneDescription", false)]public string sceneDescription;
	[DataClassField("scenePath", false)]public string scenePath;
}
/// <summary>
/// The widest of the hero-related records here: names, icons, costs and several skill lists. heroID
/// also appears in Data005252.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data005151.json")]public class Data005151 {
	[DataClassField("avatarID", false)]public int avatarID;
	[DataClassField("heroID", false)]public int heroID;
	/// <summary>
	/// Name-like fields in this class come as both text and ID pairs, for example avatarName with
	/// avatarNameID. Both are stored side by side and neither is derived from the other.
	/// </summary>
	[DataClassField("heroName", false)]public string heroName;
	[DataClassField("avatarName", false)]public string avatarName;
	[DataClassField("avatarNameID", false)]public int avatarNameID;
	[DataClassField("heroIcon", false)]public string heroIcon;
	[DataClassField("heroModelID", false)]public int heroModelID;
	/// <summary>
	/// changeCost is typed as string[], while the list fields that follow are int[]. Any structure
	/// inside each string is not parsed by this class.
	/// </summary>
	[DataClassField("changeCost", false)]public string[] changeCost;
	/// <summary>
	/// unlockConditionList, additionSkillList and altSkillList are separate arrays with no enforced
	/// lengths. Each may be null if never assigned.
	/// </summary>
	[DataClassField("unlockConditionList", false)]public int[] unlockConditionList;
	[DataClassField("additionSkillList", false)]public int[] additionSkillList;
	[DataClassField("buttonName", false)]public string buttonName;
	[DataClassField("altSkillList", false)]public int[] altSkillList;
	/// <summary>
	/// iconType is a plain int. No set of allowed values is declared here.
	/// </summary>
	[DataClassField("iconType", false)]public int iconType;
	[DataClassField("avatarSkillIcon", false)]public string avatarSkillIcon;
	[DataClassField("avatarSkillName", false)]public string avatarSkillName;
	[DataClassField("avatarSkillDescription", false)]public string avatarSkillDescription;
	[DataClassField("avatarSkillNameID", false)]public int avatarSkillNameID;
	[DataClassField("avatarSkillDescriptionID", false)]public int avatarSkillDescriptionID;
	[DataClassField("buttonNameID", false)]public int buttonNameID;
}
/// <summary>
/// A two-field record. Its costs are a string array, like changeCost in Data005151, rather than
/// numbers.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data005252.json")]public class Data005252 {
	[DataClassField("heroID", false)]public int heroID;
	[DataClassField("modelCost", false)]public string[] modelCost;
}
/// <summary>
/// Its scenePathID field shares its name with Data005050, but the classes do not reference each
/// other.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data005353.json")]public class Data005353 {
	[DataClassField("sceneSpecialID", false)]public int sceneSpecialID;
	[DataClassField("sceneSpecialName", false)]public string sceneSpecialName;
	[DataClassField("scenePathID", false)]public int scenePathID;
}
[DataClass("Assets/Package/Editor/JsonFiles/data005454.json")]public class Data005454 {
	/// <summary>
	/// The key string is "ID" while the field is iD. Code that matches keys to fields by exact name
	/// must use the attribute's string, not the field name.
	/// </summary>
	[DataClassField("ID", false)]public int iD;
	/// <summary>
	/// Here too the key "RopsSynthesisID" and the field ropsSynthesisID differ only in the case of
	/// the first letter.
	/// </summary>
	[DataClassField("RopsSynthesisID", false)]public int ropsSynthesisID;
	[DataClassField("itemName", false)]public string itemName;
	[DataClassField("itemID", false)]public int itemID;
	[DataClassField("itemNameID", false)]public int itemNameID;
	[DataClassField("type", false)]public int type;
	/// <summary>
	/// compoundIDs and compoundNumber are kept as two separate int arrays. Their lengths are not
	/// tied together, so pairing them by index needs a bounds check.
	/// </summary>
	[DataClassField("compoundIDs", false)]public int[] compoundIDs;
	[DataClassField("compoundNumber", false)]public int[] compoundNumber;
	[DataClassField("itemDescription", false)]public string itemDescription;
	[DataClassField("itemDescriptionID", false)]public int itemDescriptionID;
	[DataClassField("level", false)]public int level;
	[DataClassField("time", false)]public int time;
	/// <summary>
	/// compoundCostGold, like level and time, is a plain int with no range enforced.
	/// </summary>
	[DataClassField("compoundCostGold", false)]public int compoundCostGold;
}
/// <summary>
/// One of several records that carry strikeNumber; Data005656 and Data007575 also have it. No code
/// here relates the values.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data005555.json")]public class Data005555 {
	[DataClassField("exoticID", false)]public int exoticID;
	[DataClassField("exoticDifficulty", false)]public int exoticDifficulty;
	[DataClassField("exoticDescription", false)]public string exoticDescription;
	[DataClassField("exoticDescriptionID", false)]public int exoticDescriptionID;
	[DataClassField("strikeNumber", false)]public int strikeNumber;
	/// <summary>
	/// passBonusList is a string array. Any inner format of the entries is left to the code that
	/// reads it.
	/// </summary>
	[DataClassField("passBonusList", false)]public string[] passBonusList;
	[DataClassField("sceneID", false)]public int sceneID;
	[DataClassField("openLevel", false)]public int openLevel;
	[DataClassField("itemCostAmount", false)]public int itemCostAmount;
}
/// <summary>
/// Mostly parallel-looking int arrays, none with an enforced length. The monster and boss buff
/// arrays come in a base pair plus numbered sets 1 to 3, eight arrays in all.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data005656.json")]public class Data005656 {
	[DataClassField("strikeNumber", false)]public int strikeNumber;
	[DataClassField("monsterList", false)]public int[] monsterList;
	[DataClassField("monsterAmount", false)]public int monsterAmount;
	[DataClassField("bossList", false)]public int[] bossList;
	[DataClassField("bossAmount", false)]public int bossAmount;
	[DataClassField("monsterBuffList", false)]public int[] monsterBuffList;
	[DataClassField("bossBuffList", false)]public int[] bossBuffList;
	/// <summary>
	/// dropList with dropRateList, and dropRuneList with dropRuneRate, are separate arrays. Nothing
	/// here guarantees equal lengths within either pair.
	/// </summary>
	[DataClassField("dropList", false)]public int[] dropList;
	[DataClassField("dropRateList", false)]public int[] dropRateList;
	/// <summary>
	/// strikeBonusList and sweepCost are string arrays, unlike the int arrays around them.
	/// </summary>
	[DataClassField("strikeBonusList", false)]public string[] strikeBonusList;
	[DataClassField("dropRuneList", false)]public int[] dropRuneList;
	[DataClassField("dropRuneRate", false)]public int[] dropRuneRate;
	/// <summary>
	/// The numbered buff lists are distinct fields, not one indexed collection. Adding a fourth set
	/// means adding new fields and keys.
	/// </summary>
	[DataClassField("monsterBuffList1", false)]public int[] monsterBuffList1;
	[DataClassField("bossBuffList1", false)]public int[] bossBuffList1;
	[DataClassField("monsterBuffList2", false)]public int[] monsterBuffList2;
	[DataClassField("bossBuffList2", false)]public int[] bossBuffList2;
	[DataClassField("monsterBuffList3", false)]public int[] monsterBuffList3;
	[DataClassField("bossBuffList3", false)]public int[] bossBuffList3;
	[DataClassField("sweepCost", false)]public string[] sweepCost;
}
[DataClass("Assets/Package/Editor/JsonFiles/data005757.json")]public class Data005757 {
	/// <summary>
	/// The key string and field name share the spelling battalfield. Exact-name lookups must use
	/// that spelling, and it recurs in Data006666.
	/// </summary>
	[DataClassField("battalfieldID", false)]public int battalfieldID;
	[DataClassField("battalfieldName", false)]public string battalfieldName;
	[DataClassField("battalfieldNameID", false)]public int battalfieldNameID;
	[DataClassField("battalfieldDescription", false)]public string battalfieldDescription;
	[DataClassField("battalfieldDescriptionID", false)]public int battalfieldDescriptionID;
	[DataClassField("iconX", false)]public int iconX;
	[DataClassField("iconY", false)]public int iconY;
	[DataClassField("teamLimit", false)]public int teamLimit;
	[DataClassField("pvpRate", false)]public int pvpRate;
	/// <summary>
	/// towerArmy is the only array in this class. Every other field is a scalar int or a string.
	/// </summary>
	[DataClassField("towerArmy", false)]public int[] towerArmy;
	[DataClassField("towerHP", false)]public int towerHP;
	[DataClassField("towerHPDown", false)]public int towerHPDown;
	[DataClassField("zoneType", false)]public int zoneType;
	[DataClassField("subZoneType", false)]public int subZoneType;
	[DataClassField("zoneCamp", false)]public int zoneCamp;
	/// <summary>
	/// The key "SceneID" begins with a capital letter, while the field sceneID does not. Matching
	/// must follow the attribute string.
	/// </summary>
	[DataClassField("SceneID", false)]public int sceneID;
}
/// <summary>
/// Its field set overlaps Data005656: buff, drop and rune arrays with the same names. It adds
/// defence-prefixed monster and boss lists and teamLevel.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data005858.json")]public class Data005858 {
	[DataClassField("monsterID", false)]public int monsterID;
	[DataClassField("monsterType", false)]public int monsterType;
	/// <summary>
	/// defenceMonsterList and defenceBossList are arrays, and their Amount fields are separate
	/// ints. No relation between an array's length and its Amount is enforced.
	/// </summary>
	[DataClassField("defenceMonsterList", false)]public int[] defenceMonsterList;
	[DataClassField("defenceMonsterAmount", false)]public int defenceMonsterAmount;
	[DataClassField("defenceBossList", false)]public int[] defenceBossList;
	[DataClassField("defenceBossAmount", false)]public int defenceBossAmount;
	[DataClassField("monsterBuffList", false)]public int[] monsterBuffList;
	[DataClassField("bossBuffList", false)]public int[] bossBuffList;
	[DataClassField("dropList", false)]public int[] dropList;
	[DataClassField("dropRateList", false)]public int[] dropRateList;
	[DataClassField("dropRuneList", false)]public int[] dropRuneList;
	[DataClassField("dropRuneRate", false)]public int[] dropRuneRate;
	[DataClassField("monsterName", false)]public string monsterName;
	[DataClassField("monsterNameID", false)]public int monsterNameID;
	/// <summary>
	/// monsterInfo is an int array, unlike the scalar power and teamLevel below it.
	/// </summary>
	[DataClassField("monsterInfo", false)]public int[] monsterInfo;
	[DataClassField("power", false)]public int power;
	[DataClassField("teamLevel", false)]public int teamLevel;
}
/// <summary>
/// A three-int record. All fields default to zero if never assigned.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data005959.json")]public class Data005959 {
	[DataClassField("defeatNumber", false)]public int defeatNumber;
	[DataClassField("monsterGroupId", false)]public int monsterGroupId;
	[DataClassField("defeatGainCredit", false)]public int defeatGainCredit;
}
/// <summary>
/// Mixes scalars with one string array, gainResourceList, whose entry format is not parsed here.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data006060.json")]public class Data006060 {
	[DataClassField("acquireNumber", false)]public int acquireNumber;
	[DataClassField("needCredit", false)]public int needCredit;
	[DataClassField("gainResourceList", false)]public string[] gainResourceList;
	[DataClassField("gainHonor", false)]public int gainHonor;
}
/// <summary>
/// Like Data006060, it carries a gainHonor int. The two classes are otherwise unrelated in code.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data006161.json")]public class Data006161 {
	[DataClassField("streakNumber", false)]public int streakNumber;
	[DataClassField("promptText", false)]public string promptText;
	[DataClassField("promptTextID", false)]public int promptTextID;
	[DataClassField("gainHonor", false)]public int gainHonor;
}
[DataClass("Assets/Package/Editor/JsonFiles/data006262.json")]public class Data006262 {
	[DataClassField("dotaMessageID", false)]public int dotaMessageID;
	[DataClassField("winStreak", false)]public int winStreak;
	/// <summary>
	/// The key string and field use the steakMessage spelling, paired with steakMessageID. Lookups
	/// must match that spelling exactly.
	/// </summary>
	[DataClassField("steakMessage", false)]public string steakMessage;
	[DataClassField("steakMessageID", false)]public int steakMessageID;
}
/// <summary>
/// A two-int record with no arrays or strings.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data006363.json")]public class Data006363 {
	[DataClassField("exoticHeroNumber", false)]public int exoticHeroNumber;
	[DataClassField("playerLevel", false)]public int playerLevel;
}
/// <summary>
/// Shares messageID, messagePriority and the broadcastMessage pair with Data006565. The types stay
/// separate.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data006464.json")]public class Data006464 {
	[DataClassField("messageID", false)]public int messageID;
	[DataClassField("messagePriority", false)]public int messagePriority;
	[DataClassField("eventType", false)]public int eventType;
	/// <summary>
	/// Despite its list-like name, conditionList is a single int here, not an array.
	/// </summary>
	[DataClassField("conditionList", false)]public int conditionList;
	[DataClassField("messageCount", false)]public int messageCount;
	[DataClassField("broadcastMessage", false)]public string broadcastMessage;
	[DataClassField("broadcastMessageID", false)]public int broadcastMessageID;
}
[DataClass("Assets/Package/Editor/JsonFiles/data006565.json")]public class Data006565 {
	[DataClassField("messageID", false)]public int messageID;
	[DataClassField("messagePriority", false)]public int messagePriority;
	[DataClassField("cyclesTime", false)]public int cyclesTime;
	[DataClassField("cyclesNumber", false)]public int cyclesNumber;
	/// <summary>
	/// beginTime and overTime are kept as raw strings. Any parsing into times happens outside this
	/// class.
	/// </summary>
	[DataClassField("beginTime", false)]public string beginTime;
	[DataClassField("overTime", false)]public string overTime;
	[DataClassField("broadcastMessage", false)]public string broadcastMessage;
	[DataClassField("broadcastMessageID", false)]public int broadcastMessageID;
}
/// <summary>
/// The largest set of scalar settings in the file. It mixes costs, recovery values, eight numbered
/// battalfield IDs and win counts.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data006666.json")]public class Data006666 {
	[DataClassField("ID", false)]public int iD;
	[DataClassField("costHonour", false)]public int costHonour;
	[DataClassField("reviveCooldown", false)]public int reviveCooldown;
	/// <summary>
	/// conReliveBattlePoint is a float, one of only two float fields in this file; buffList in
	/// Data007171 is the other.
	/// </summary>
	[DataClassField("conReliveBattlePoint", false)]public float conReliveBattlePoint;
	[DataClassField("conDiamond", false)]public int conDiamond;
	[DataClassField("conGold", false)]public int conGold;
	[DataClassField("recoveryHp", false)]public int recoveryHp;
	[DataClassField("recoveryMp", false)]public int recoveryMp;
	/// <summary>
	/// Battalfield1ID through Battalfield8ID are eight separate int fields. Each key starts with a
	/// capital letter while its field does not, and iteration over them has to name each field.
	/// </summary>
	[DataClassField("Battalfield1ID", false)]public int battalfield1ID;
	[DataClassField("Battalfield2ID", false)]public int battalfield2ID;
	[DataClassField("Battalfield3ID", false)]public int battalfield3ID;
	[DataClassField("Battalfield4ID", false)]public int battalfield4ID;
	[DataClassField("Battalfield5ID", false)]public int battalfield5ID;
	[DataClassField("Battalfield6ID", false)]public int battalfield6ID;
	[DataClassField("Battalfield7ID", false)]public int battalfield7ID;
	[DataClassField("Battalfield8ID", false)]public int battalfield8ID;
	[DataClassField("killDefenderWinNumber", false)]public int killDefenderWinNumber;
	/// <summary>
	/// This key spells battalFieldSurplusHp with a capital F, unlike the Battalfield keys above. It
	/// is also the only array in the class.
	/// </summary>
	[DataClassField("battalFieldSurplusHp", false)]public int[] battalFieldSurplusHp;
	[DataClassField("bossKillNumber", false)]public int bossKillNumber;
	[DataClassField("defenderKillWinNumber", false)]public int defenderKillWinNumber;
}
/// <summary>
/// contributionList is a string array. The other four fields are ints.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data006767.json")]public class Data006767 {
	[DataClassField("donateId", false)]public int donateId;
	[DataClassField("contributionList", false)]public string[] contributionList;
	[DataClassField("contributionType", false)]public int contributionType;
	[DataClassField("reward", false)]public int reward;
	[DataClassField("gold", false)]public int gold;
}
/// <summary>
/// A single-field record holding only requireLv.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data006868.json")]public class Data006868 {
	[DataClassField("requireLv", false)]public int requireLv;
}
[DataClass("Assets/Package/Editor/JsonFiles/data006969.json")]public class Data006969 {
	[DataClassField("guildLv", false)]public int guildLv;
	[DataClassField("memberNumber", false)]public int memberNumber;
	[DataClassField("elderNumber", false)]public int elderNumber;
	[DataClassField("lvUpExp", false)]public int lvUpExp;
	[DataClassField("lvUpCost", false)]public int lvUpCost;
	/// <summary>
	/// lvUpItem is a string[], while regularItemCost further down is a single string. Code treating
	/// both as item costs must handle the two shapes differently.
	/// </summary>
	[DataClassField("lvUpItem", false)]public string[] lvUpItem;
	[DataClassField("openFunction", false)]public int[] openFunction;
	[DataClassField("shopID", false)]public int shopID;
	[DataClassField("lotteryID", false)]public int lotteryID;
	[DataClassField("maxLotteryTime", false)]public int maxLotteryTime;
	[DataClassField("maxDonate", false)]public int maxDonate;
	/// <summary>
	/// These guild settings are plain ints with no ranges or limits enforced by the class.
	/// </summary>
	[DataClassField("battleManRegular", false)]public int battleManRegular;
	[DataClassField("quitPunishTime", false)]public int quitPunishTime;
	[DataClassField("lotteryCost", false)]public int lotteryCost;
	[DataClassField("guildLvDescription", false)]public string guildLvDescription;
	[DataClassField("regularFundCost", false)]public int regularFundCost;
	[DataClassField("regularItemCost", false)]public string regularItemCost;
	[DataClassField("guildLvDescriptionID", false)]public int guildLvDescriptionID;
}
/// <summary>
/// Contains three cost-like string arrays: elfCost, elfRestCostBefore and ChestOpenTimesPrice. The
/// fields between them are ints and int arrays.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data007070.json")]public class Data007070 {
	[DataClassField("enterID", false)]public int enterID;
	[DataClassField("enterName", false)]public string enterName;
	[DataClassField("enterNameID", false)]public int enterNameID;
	[DataClassField("vipEnter", false)]public int vipEnter;
	[DataClassField("elfCost", false)]public string[] elfCost;
	[DataClassField("elfRestCostBefore", false)]public string[] elfRestCostBefore;
	[DataClassField("elfBuyPrice", false)]public int elfBuyPrice;
	[DataClassField("elfChestCount", false)]public int elfChestCount;
	/// <summary>
	/// elfChestPool and elfChestPoolProbability are separate arrays. Their lengths are not tied, so
	/// index pairing needs a check.
	/// </summary>
	[DataClassField("elfChestPool", false)]public int[] elfChestPool;
	[DataClassField("elfChestPoolProbability", false)]public int[] elfChestPoolProbability;
	/// <summary>
	/// The key "ChestOpenTimesPrice" starts with a capital letter while the field
	/// chestOpenTimesPrice does not.
	/// </summary>
	[DataClassField("ChestOpenTimesPrice", false)]public string[] chestOpenTimesPrice;
}
[DataClass("Assets/Package/Editor/JsonFiles/data007171.json")]public class Data007171 {
	[DataClassField("ID", false)]public int iD;
	[DataClassField("techID", false)]public int techID;
	[DataClassField("techPrototype", false)]public int techPrototype;
	[DataClassField("techLevel", false)]public int techLevel;
	[DataClassField("techDescription", false)]public string techDescription;
	[DataClassField("techDescriptionId", false)]public int techDescriptionId;
	/// <summary>
	/// buffList is a single float, not a collection, despite its name.
	/// </summary>
	[DataClassField("buffList", false)]public float buffList;
	[DataClassField("guildLevel", false)]public int guildLevel;
	[DataClassField("guildEXPCost", false)]public int guildEXPCost;
	[DataClassField("guildFundCost", false)]public int guildFundCost;
	/// <summary>
	/// guildItemCost is the only array in this class.
	/// </summary>
	[DataClassField("guildItemCost", false)]public string[] guildItemCost;
}
[DataClass("Assets/Package/Editor/JsonFiles/data007272.json")]public class Data007272 {
	[DataClassField("messageID", false)]public int messageID;
	[DataClassField("messageType", false)]public int messageType;
	[DataClassField("messageValue", false)]public int messageValue;
	[DataClassField("textContent", false)]public string textContent;
	[DataClassField("textContentDescription", false)]public string textContentDescription;
	[DataClassField("messagePriority", false)]public int messagePriority;
	/// <summary>
	/// ifShow is typed as int rather than bool. Any value is accepted, not just 0 and 1.
	/// </summary>
	[DataClassField("ifShow", false)]public int ifShow;
	[DataClassField("textContentID", false)]public int textContentID;
}
/// <summary>
/// A three-field record: an ID under the key "ID", and a description held as both text and ID.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data007373.json")]public class Data007373 {
	[DataClassField("ID", false)]public int iD;
	[DataClassField("loadDescription", false)]public string loadDescription;
	[DataClassField("loadDescriptionID", false)]public int loadDescriptionID;
}
[DataClass("Assets/Package/Editor/JsonFiles/data007474.json")]public class Data007474 {
	[DataClassField("ID", false)]public int iD;
	/// <summary>
	/// The self and opposite sides each have four int arrays. Nothing enforces that an array for
	/// heroes and its energy or conversation array have matching lengths.
	/// </summary>
	[DataClassField("selfHeros", false)]public int[] selfHeros;
	[DataClassField("selfInitialEnergyList", false)]public int[] selfInitialEnergyList;
	[DataClassField("selfConversationList", false)]public int[] selfConversationList;
	[DataClassField("selfBuffList", false)]public int[] selfBuffList;
	[DataClassField("oppositeHeros", false)]public int[] oppositeHeros;
	[DataClassField("oppositeInitialEnergyList", false)]public int[] oppositeInitialEnergyList;
	[DataClassField("oppositeConversationList", false)]public int[] oppositeConversationList;
	/// <summary>
	/// The key string and field use the opppsiteBuffList spelling, which Data007575 repeats.
	/// Exact-name lookups must use it as it stands.
	/// </summary>
	[DataClassField("opppsiteBuffList", false)]public int[] opppsiteBuffList;
	[DataClassField("startConversationList", false)]public int[] startConversationList;
	[DataClassField("finishConversationList", false)]public int[] finishConversationList;
	[DataClassField("finishTime", false)]public int finishTime;
	[DataClassField("finishCamaraEffectType", false)]public int finishCamaraEffectType;
	[DataClassField("sceneID", false)]public int sceneID;
}
/// <summary>
/// Holds ten numbered pairs of strikeMonster and strikeBoss arrays as separate fields,
/// strikeMonster01 through strikeBoss10.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data007575.json")]public class Data007575 {
	[DataClassField("ID", false)]public int iD;
	[DataClassField("selfHeros", false)]public int[] selfHeros;
	/// <summary>
	/// strikeNumber is a standalone int. Nothing in the class ties its value to how many of the ten
	/// numbered strike slots are filled.
	/// </summary>
	[DataClassField("strikeNumber", false)]public int strikeNumber;
	[DataClassField("strikeMonster01", false)]public int[] strikeMonster01;
	[DataClassField("strikeBoss01", false)]public int[] strikeBoss01;
	[DataClassField("strikeMonster02", false)]public int[] strikeMonster02;
	[DataClassField("strikeBoss02", false)]public int[] strikeBoss02;
	[DataClassField("strikeMonster03", false)]public int[] strikeMonster03;
	[DataClassField("strikeBoss03", false)]public int[] strikeBoss03;
	[DataClassField("strikeMonster04", false)]public int[] strikeMonster04;
	[DataClassField("strikeBoss04", false)]public int[] strikeBoss04;
	[DataClassField("strikeMonster05", false)]public int[] strikeMonster05;
	[DataClassField("strikeBoss05", false)]public int[] strikeBoss05;
	[DataClassField("strikeMonster06", false)]public int[] strikeMonster06;
	[DataClassField("strikeBoss06", false)]public int[] strikeBoss06;
	[DataClassField("strikeMonster07", false)]public int[] strikeMonster07;
	[DataClassField("strikeBoss07", false)]public int[] strikeBoss07;
	[DataClassField("strikeMonster08", false)]public int[] strikeMonster08;
	[DataClassField("strikeBoss08", false)]public int[] strikeBoss08;
	[DataClassField("strikeMonster09", false)]public int[] strikeMonster09;
	[DataClassField("strikeBoss09", false)]public int[] strikeBoss09;
	[DataClassField("strikeMonster10", false)]public int[] strikeMonster10;
	[DataClassField("strikeBoss10", false)]public int[] strikeBoss10;
	[DataClassField("sceneID", false)]public int sceneID;
	[DataClassField("startConversationList", false)]public int[] startConversationList;
	[DataClassField("finishConversationList", false)]public int[] finishConversationList;
	[DataClassField("selfBuffList", false)]public int[] selfBuffList;
	[DataClassField("opppsiteBuffList", false)]public int[] opppsiteBuffList;
	/// <summary>
	/// Unlike Data007474, which holds the initial energies as arrays, this class holds them as
	/// single ints.
	/// </summary>
	[DataClassField("selfInitialEnergy", false)]public int selfInitialEnergy;
	[DataClassField("oppositeInitialEnergy", false)]public int oppositeInitialEnergy;
}
/// <summary>
/// Activity settings as mostly ints. activitiesContent is its only array, and the name appears both
/// as text and as an ID.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data007676.json")]public class Data007676 {
	[DataClassField("activitiesId", false)]public int activitiesId;
	[DataClassField("activitiesName", false)]public string activitiesName;
	[DataClassField("giftType", false)]public int giftType;
	[DataClassField("activitiesState", false)]public int activitiesState;
	[DataClassField("heroId", false)]public int heroId;
	[DataClassField("activitiesContent", false)]public int[] activitiesContent;
	[DataClassField("activitiesDuration", false)]public int activitiesDuration;
	[DataClassField("cycleTime", false)]public int cycleTime;
	[DataClassField("avatarIndex", false)]public int avatarIndex;
	[DataClassField("sortIndex", false)]public int sortIndex;
	[DataClassField("activitiesNameID", false)]public int activitiesNameID;
}
[DataClass("Assets/Package/Editor/JsonFiles/data007777.json")]public class Data007777 {
	[DataClassField("giftId", false)]public int giftId;
	[DataClassField("giftName", false)]public string giftName;
	[DataClassField("giftType", false)]public int giftType;
	[DataClassField("giftRequire", false)]public int giftRequire;
	/// <summary>
	/// The key string and field share the requireDiscription spelling, as attributeDiscription does
	/// below. Lookups must match those spellings exactly.
	/// </summary>
	[DataClassField("requireDiscription", false)]public string requireDiscription;
	[DataClassField("requireAttribute", false)]public int requireAttribute;
	[DataClassField("attributeDiscription", false)]public string attributeDiscription;
	/// <summary>
	/// giftContent and giftContentClient are separate string arrays, and nothing keeps them in
	/// step. purchaseCost, by contrast, is a single string.
	/// </summary>
	[DataClassField("giftContent", false)]public string[] giftContent;
	[DataClassField("giftNumber", false)]public int giftNumber;
	[DataClassField("giftContentClient", false)]public string[] giftContentClient;
	[DataClassField("purchaseCost", false)]public string purchaseCost;
	[DataClassField("giftNameID", false)]public int giftNameID;
	[DataClassField("attributeDiscriptionID", false)]public int attributeDiscriptionID;
}
[DataClass("Assets/Package/Editor/JsonFiles/data007878.json")]public class Data007878 {
	[DataClassField("lotteryId", false)]public int lotteryId;
	[DataClassField("itemName", false)]public string itemName;
	[DataClassField("resource", false)]public string resource;
	/// <summary>
	/// isBrodcast is spelled this way in both key and field, and is an int rather than a bool.
	/// </summary>
	[DataClassField("isBrodcast", false)]public int isBrodcast;
	/// <summary>
	/// drawChance is a bare int. Whatever it is weighed against is not part of this class.
	/// </summary>
	[DataClassField("drawChance", false)]public int drawChance;
	[DataClassField("rewardAmount", false)]public int rewardAmount;
	[DataClassField("itemNameID", false)]public int itemNameID;
}
[DataClass("Assets/Package/Editor/JsonFiles/data007979.json")]public class Data007979 {
	[DataClassField("ID", false)]public int iD;
	[DataClassField("mapID", false)]public int mapID;
	/// <summary>
	/// monsterID is an int array and monsterName a string array. Their lengths are not tied
	/// together, so pairing them by index needs a bounds check.
	/// </summary>
	[DataClassField("monsterID", false)]public int[] monsterID;
	[DataClassField("monsterName", false)]public string[] monsterName;
}
/// <summary>
/// Three stages, each with a hero list and a dialogue list, held as six separate int arrays keyed
/// by stage number. A fourth stage would need new fields.
/// </summary>
[DataClass("Assets/Package/Editor/JsonFiles/data008080.json")]public class Data008080 {
	[DataClassField("chapterID", false)]public int chapterID;
	[DataClassField("stage1HeroList", false)]public int[] stage1HeroList;
	[DataClassField("stage2HeroList", false)]public int[] stage2HeroList;
	[DataClassField("stage3HeroList", false)]public int[] stage3HeroList;
	[DataClassField("stage1AdditionDialogueList", false)]public int[] stage1AdditionDialogueList;
	[DataClassField("stage2AdditionDialogueList", false)]public int[] stage2AdditionDialogueList;
	[DataClassField("stage3AdditionDialogueList", false)]public int[] stage3AdditionDialogueList;
}
