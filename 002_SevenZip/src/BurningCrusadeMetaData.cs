using UnityEngine;

/// <summary>
/// Rows load from the JSON file in DataClass into BurningCrusadeDataStore. beforeLevelID and
/// nextLevelID are single ints, so each stage links to at most one neighbour each way. bonusDropID
/// and bonusDropProbability are separate arrays, and nothing here makes their lengths agree.
/// difficultyFactor is the only float here, so the reward base values must be whole numbers.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data004949.json")]
[DataBaseClass(typeof(BurningCrusadeDataStore))]
public class BurningCrusadeMetadata : BaseMetadata
{
/// <summary>
/// 征战关卡ID
/// </summary>
[DataClassField("crusadeLevelID", false)]
public int crusadeLevelID;

/// <summary>
/// 前一个关卡ID
/// </summary>
[DataClassField("beforeLevelID", false)]
public int beforeLevelID;

/// <summary>
/// 下一个关卡ID
/// </summary>
[DataClassField("nextLevelID", false)]
public int nextLevelID;

/// <summary>
/// 难度系数
/// </summary>
[DataClassField("difficultyFactor", false)]
public float difficultyFactor;

/// <summary>
/// 金币奖励基础值
/// </summary>
[DataClassField("goldRewardBase", false)]
public int goldRewardBase;

/// <summary>
/// 经验奖励基础值
/// </summary>
[DataClassField("expRewardBase", false)]
public int expRewardBase;

/// <summary>
/// 英雄经验奖励基础值
/// </summary>
[DataClassField("heroExpRewardBase", false)]
public int heroExpRewardBase;

/// <summary>
/// 额外道具掉落
/// </summary>
[DataClassField("bonusDropID", false)]
public int[] bonusDropID;

/// <summary>
/// 额外道具掉落几率
/// </summary>
[DataClassField("bonusDropProbability", false)]
public int[] bonusDropProbability;

/// <summary>
/// 关卡图标BG位置X
/// </summary>
[DataClassField("iconX", false)]
public int iconX;

/// <summary>
/// 关卡图标BG位置Y
/// </summary>
[DataClassField("iconY", false)]
public int iconY;

/// <summary>
/// 额外道具框X
/// </summary>
[DataClassField("bonusX", false)]
public int bonusX;

/// <summary>
/// 额外道具框Y
/// </summary>
[DataClassField("bonusY", false)]
public int bonusY;

/// <summary>
/// 远征显示的buff能力文字描述
/// </summary>
[DataClassField("bonusDescription", false)]
public string bonusDescription;

/// <summary>
/// 颜色代表（级别不同远征显示颜色也不同）
/// </summary>
[DataClassField("bonusColour", false)]
public int bonusColour;

/// <summary>
/// 远征显示的buff能力文字描述IDbonusDescriptionID
/// </summary>
[DataClassField("bonusDescriptionID", false)]
public int bonusDescriptionID;

/// <summary>
/// 扫荡所需钻石
/// </summary>
[DataClassField("sweepCostDiamond", false)]
public int sweepCostDiamond;

}
