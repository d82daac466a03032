/*
 * Declares Data001313, a field-only record bound by its class attribute to a JSON file path, with
 * each field tagged by a key string and false. Most fields are int arrays, and the rest are ints
 * apart from two strings. Three numbered stage groups are laid out as separate field sets rather
 * than one array, so adding a fourth group means declaring more fields here.
 */
using UnityEngine;

[DataClass("Assets/Package/Editor/JsonFiles/data001313.json")]
public class Data001313
{
	[DataClassField("chapterID", false)]
	public int chapterID;
	[DataClassField("describeID", false)]
	public int describeID;
	[DataClassField("repeatAttack", false)]
	public int repeatAttack;
	[DataClassField("stagesNumber", false)]
	public int stagesNumber;
	/// <summary>
	/// Each stage group declares five int arrays here and a DialogueOverID array near the end of
	/// the class. All of them are independent, so code indexing one array by another's position
	/// must check lengths.
	/// </summary>
	[DataClassField("stages1", false)]
	public int [] stages1;
	[DataClassField("stages1Buff", false)]
	public int [] stages1Buff;
	[DataClassField("stages1Boss", false)]
	public int [] stages1Boss;
	[DataClassField("stages1BossBuff", false)]
	public int [] stages1BossBuff;
	[DataClassField("stages1DialogueID", false)]
	public int [] stages1DialogueID;
	[DataClassField("stages2", false)]
	public int [] stages2;
	[DataClassField("stages2Buff", false)]
	public int [] stages2Buff;
	[DataClassField("stages2Boss", false)]
	public int [] stages2Boss;
	[DataClassField("stages2BossBuff", false)]
	public int [] stages2BossBuff;
	[DataClassField("stages2DialogueID", false)]
	public int [] stages2DialogueID;
	[DataClassField("stages3", false)]
	public int [] stages3;
	[DataClassField("stages3Buff", false)]
	public int [] stages3Buff;
	[DataClassField("stages3Boss", false)]
	public int [] stages3Boss;
	[DataClassField("stages3BossBuff", false)]
	public int [] stages3BossBuff;
	[DataClassField("stages3DialogueID", false)]
	public int [] stages3DialogueID;
	/// <summary>
	/// normalDropID and normalDropProbability are separate arrays, and this class does not keep
	/// them the same length.
	/// </summary>
	[DataClassField("normalDropID", false)]
	public int [] normalDropID;
	[DataClassField("normalDropProbability", false)]
	public int [] normalDropProbability;
	[DataClassField("bossDropID", false)]
	public int [] bossDropID;
	[DataClassField("passEnergyCost", false)]
	public int passEnergyCost;
	[DataClassField("failEnergyCost", false)]
	public int failEnergyCost;
	[DataClassField("challengeNumber", false)]
	public int challengeNumber;
	[DataClassField("rewardGold", false)]
	public int rewardGold;
	[DataClassField("rewardPlayerEXP", false)]
	public int rewardPlayerEXP;
	[DataClassField("rewardHeroEXP", false)]
	public int rewardHeroEXP;
	[DataClassField("belongLevel", false)]
	public int belongLevel;
	[DataClassField("rewardItem", false)]
	public int [] rewardItem;
	[DataClassField("monsterInfo", false)]
	public int [] monsterInfo;
	[DataClassField("openShopID", false)]
	public int [] openShopID;
	[DataClassField("openNewbieID", false)]
	public int openNewbieID;
	[DataClassField("chapterType", false)]
	public int chapterType;
	[DataClassField("sweepBonusIDs", false)]
	public int [] sweepBonusIDs;
	[DataClassField("sweepBonusNumber", false)]
	public int [] sweepBonusNumber;
	[DataClassField("describe", false)]
	public string describe;
	[DataClassField("openChapterIDList", false)]
	public int [] openChapterIDList;
	[DataClassField("chapterName", false)]
	public string chapterName;
	/// <summary>
	/// ifBoss is an int in this class but a bool in Data001414, so the two fields cannot be
	/// compared without a conversion.
	/// </summary>
	[DataClassField("ifBoss", false)]
	public int ifBoss;
	/// <summary>
	/// The key begins with a capital S while the field begins lowercase. The attribute keeps the
	/// key as written, so renaming the field does not change it.
	/// </summary>
	[DataClassField("SceneNumberID", false)]
	public int sceneNumberID;
	[DataClassField("stages1DialogueOverID", false)]
	public int [] stages1DialogueOverID;
	[DataClassField("stages2DialogueOverID", false)]
	public int [] stages2DialogueOverID;
	[DataClassField("stages3DialogueOverID", false)]
	public int [] stages3DialogueOverID;
	[DataClassField("initialEnergy1", false)]
	public int initialEnergy1;
	[DataClassField("initialEnergy2", false)]
	public int initialEnergy2;
	[DataClassField("initialEnergy3", false)]
	public int initialEnergy3;
	[DataClassField("chapterNameID", false)]
	public int chapterNameID;
}
