/*
 * Declares one row of assault settings per chapterID, bound to a JSON asset and
 * BattleAssaultDataStore. For each of stages 1 to 3 it declares four int arrays: heroes, rates,
 * drop IDs and drop probabilities.
 */
using System;
using UnityEngine;

[Serializable]
[DataClass("Assets/Database/JsonFiles/data008787.json")]
[DataBaseClass(typeof(BattleAssaultDataStore))]
public class BattleAssaultMetadata : BaseMetadata
{
    [DataClassField("chapterID", false)]
    public int chapterID;
    /// <summary>
    /// Stage 1 block. The same four arrays come again under the stage2 and stage3 prefixes. A new
    /// per-stage field therefore needs three declarations, each with its own key.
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
    /// <summary>
    /// The dialogue lists are grouped after all three stage blocks, not inside them, but they still
    /// follow the 1-to-3 numbering.
    /// </summary>
    [DataClassField("stage1AdditionDialogueList", false)]
    public int[] stage1AdditionDialogueList;
    [DataClassField("stage2AdditionDialogueList", false)]
    public int[] stage2AdditionDialogueList;
    [DataClassField("stage3AdditionDialogueList", false)]
    public int[] stage3AdditionDialogueList;

}
