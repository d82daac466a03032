/*
 * Declares one row of battle-aid settings keyed by chapterID, bound to a JSON asset and
 * BattleAidDataStore. It holds three int arrays per stage, numbered 1 to 3.
 */
using System;
using UnityEngine;

[Serializable]
[DataClass("Assets/Database/JsonFiles/data008080.json")]
[DataBaseClass(typeof(BattleAidDataStore))]
public class BattleAidMetadata : BaseMetadata
{
    [DataClassField("chapterID", false)]
    public int chapterID;
    /// <summary>
    /// The hero lists and dialogue lists repeat once for each of stages 1 to 3. Adding a stage
    /// means adding both a field and its key.
    /// </summary>
    [DataClassField("stage1HeroList", false)]
    public int[] stage1HeroList;
    [DataClassField("stage2HeroList", false)]
    public int[] stage2HeroList;
    [DataClassField("stage3HeroList", false)]
    public int[] stage3HeroList;
    [DataClassField("stage1AdditionDialogueList", false)]
    public int[] stage1AdditionDialogueList;
    [DataClassField("stage2AdditionDialogueList", false)]
    public int[] stage2AdditionDialogueList;
    [DataClassField("stage3AdditionDialogueList", false)]
    public int[] stage3AdditionDialogueList;

}
