/*
 * Declares one battle level's settings, bound to a JSON asset and BattleFightDataStore. The row
 * groups per-stage arrays for stages 1 to 3. It also holds drop tables, energy costs, rewards,
 * unlock lists and display text with their ID ints. The class has no logic. It only fixes the
 * field names, types and JSON keys that the loader fills. Some keys differ from their field names
 * only in case.
 */
using System;
using UnityEngine;

[Serializable]
[DataClass("Assets/Database/JsonFiles/data001313.json")]
[DataBaseClass(typeof(BattleFightDataStore))]
public class BattleFightMetadata : BaseMetadata
{

    [DataClassField("chapterID", false)]
    public int chapterID;
    /// <summary>
    /// describeID goes with the describe text further down, and chapterNameID at the end goes with
    /// chapterName.
    /// </summary>
    [DataClassField("describeID", false)]
    public int describeID;
    [DataClassField("repeatAttack", false)]
    public int repeatAttack;
    /// <summary>
    /// stagesNumber is a plain int next to the three stage blocks. The class itself does not limit
    /// the blocks to that count.
    /// </summary>
    [DataClassField("stagesNumber", false)]
    public int stagesNumber;
    /// <summary>
    /// Stage 1 block with five arrays: units, buffs, boss, boss buffs and dialogue IDs. The same
    /// five arrays repeat under the stages2 and stages3 prefixes.
    /// </summary>
    [DataClassField("stages1", false)]
    public int[] stages1;
    [DataClassField("stages1Buff", false)]
    public int[] stages1Buff;
    [DataClassField("stages1Boss", false)]
    public int[] stages1Boss;
    [DataClassField("stages1BossBuff", false)]
    public int[] stages1BossBuff;
    [DataClassField("stages1DialogueID", false)]
    public int[] stages1DialogueID;
    [DataClassField("stages2", false)]
    public int[] stages2;
    [DataClassField("stages2Buff", false)]
    public int[] stages2Buff;
    [DataClassField("stages2Boss", false)]
    public int[] stages2Boss;
    [DataClassField("stages2BossBuff", false)]
    public int[] stages2BossBuff;
    [DataClassField("stages2DialogueID", false)]
    public int[] stages2DialogueID;
    [DataClassField("stages3", false)]
    public int[] stages3;
    [DataClassField("stages3Buff", false)]
    public int[] stages3Buff;
    [DataClassField("stages3Boss", false)]
    public int[] stages3Boss;
    [DataClassField("stages3BossBuff", false)]
    public int[] stages3BossBuff;
    [DataClassField("stages3DialogueID", false)]
    public int[] stages3DialogueID;
    /// <summary>
    /// normalDropID and normalDropProbability form a pair of arrays, while bossDropID has no
    /// matching probability array.
    /// </summary>
    [DataClassField("normalDropID", false)]
    public int[] normalDropID;
    [DataClassField("normalDropProbability", false)]
    public int[] normalDropProbability;
    [DataClassField("bossDropID", false)]
    public int[] bossDropID;
    /// <summary>
    /// Pass and fail energy costs are kept as separate ints. Per-stage starting energy is declared
    /// near the end as initialEnergy1 to 3.
    /// </summary>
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
    public int[] rewardItem;
    [DataClassField("monsterInfo", false)]
    public int[] monsterInfo;
    [DataClassField("openShopID", false)]
    public int[] openShopID;
    [DataClassField("openNewbieID", false)]
    public int openNewbieID;
    [DataClassField("chapterType", false)]
    public int chapterType;
    /// <summary>
    /// sweepBonusIDs and sweepBonusNumber are declared side by side as a pair of arrays.
    /// </summary>
    [DataClassField("sweepBonusIDs", false)]
    public int[] sweepBonusIDs;
    [DataClassField("sweepBonusNumber", false)]
    public int[] sweepBonusNumber;
    [DataClassField("describe", false)]
    public string describe;
    [DataClassField("openChapterIDList", false)]
    public int[] openChapterIDList;
    [DataClassField("chapterName", false)]
    public string chapterName;
    [DataClassField("ifBoss", false)]
    public int ifBoss;
    /// <summary>
    /// The key "SceneNumberID" has an uppercase S, but the field is sceneNumberID. Only the
    /// attribute string carries the key spelling.
    /// </summary>
    [DataClassField("SceneNumberID", false)]
    public int sceneNumberID;
	/// <summary>
	/// The closing-dialogue arrays for the three stages sit here, apart from the stage blocks
	/// above, but use the same 1-to-3 numbering.
	/// </summary>
	[DataClassField("stages1DialogueOverID", false)]
	public int[] stages1DialogueOverID;
	[DataClassField("stages2DialogueOverID", false)]
	public int[] stages2DialogueOverID;
	[DataClassField("stages3DialogueOverID", false)]
	public int[] stages3DialogueOverID;
    [DataClassField("initialEnergy1", false)]
    public int initialEnergy1;
    [DataClassField("initialEnergy2", false)]
    public int initialEnergy2;
    [DataClassField("initialEnergy3", false)]
    public int initialEnergy3;
	[DataClassField("chapterNameID", false)]
	public int chapterNameID;
}
