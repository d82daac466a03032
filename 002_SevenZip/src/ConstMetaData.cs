using UnityEngine;

/// <summary>
/// One row loads from the JSON file in DataClass into ConstDataStore, keyed by the "ID" column into
/// iD. Several paired constants differ in type. conEvade is a float but conLvDominantEvade is an
/// int, and conCritical is an int but conLvDominantCritical is a float, so the JSON value for each
/// must fit its own field type. The arena fields follow the formula in their comments, reward =
/// base + rank × factor. For example, a base of 100 with rank 5 and factor 2 gives 100 + 5 × 2 =
/// 110. The diamond and debris factors are floats, so that result can be fractional.
/// conPVPDamageReduction multiplies the original damage, so a factor of 0.8 turns 1000 into 800.
/// The Facebook link keys begin with a capital letter in the JSON while the fields begin in lower
/// case, so the key strings must not be normalised.
/// </summary>
[System.Serializable]
[DataBaseClass(typeof(ConstDataStore))]
[DataClass("Assets/Database/JsonFiles/data003434.json")]
public class ConstMetadata : BaseMetadata
{
 /// <summary>
 /// ID
 /// </summary>
[DataClassField("ID", false)]
public int iD;

 /// <summary>
 /// 最大允许等级差距
 /// </summary>
[DataClassField("conMaxLvGap", false)]
public int conMaxLvGap;

 /// <summary>
 /// 等级差距1级所影响的闪避率
 /// </summary>
[DataClassField("conEvade", false)]
public float conEvade;

 /// <summary>
 /// 等级优势1级所影响的闪避率
 /// </summary>
[DataClassField("conLvDominantEvade", false)]
public int conLvDominantEvade;

 /// <summary>
 /// 最大闪避率
 /// </summary>
[DataClassField("conMaxEvadeRate", false)]
public int conMaxEvadeRate;

 /// <summary>
 /// 等级差距1级所影响的暴击率
 /// </summary>
[DataClassField("conCritical", false)]
public int conCritical;

 /// <summary>
 /// 等级优势1级所影响的暴击率
 /// </summary>
[DataClassField("conLvDominantCritical", false)]
public float conLvDominantCritical;

 /// <summary>
 /// 最大暴击率
 /// </summary>
[DataClassField("conMaxCriticalRate", false)]
public int conMaxCriticalRate;

 /// <summary>
 /// 物理护甲减伤系数
 /// </summary>
[DataClassField("conPhysicalArmor", false)]
public float conPhysicalArmor;

 /// <summary>
 /// 魔法强度减伤系数
 /// </summary>
[DataClassField("conMagicStrength", false)]
public float conMagicStrength;

 /// <summary>
 /// 魔法抗性减伤系数
 /// </summary>
[DataClassField("conMagicResist", false)]
public float conMagicResist;

 /// <summary>
 /// 吸血的数值系数
 /// </summary>
[DataClassField("conLifeDrain", false)]
public float conLifeDrain;

 /// <summary>
 /// 生命恒回的数值系数
 /// </summary>
[DataClassField("conConstantLifeRecover", false)]
public float conConstantLifeRecover;

 /// <summary>
 /// 生命恢复间隔
 /// </summary>
[DataClassField("conLifeRecoverInterval", false)]
public int conLifeRecoverInterval;

 /// <summary>
 /// 每次攻击恢复的能量
 /// </summary>
[DataClassField("conAttackEnergyRecover", false)]
public float conAttackEnergyRecover;

 /// <summary>
 /// 每次受击恢复的能量
 /// </summary>
[DataClassField("conHitEnergyRecover", false)]
public float conHitEnergyRecover;

 /// <summary>
 /// 恢复能量的系数
 /// </summary>
[DataClassField("conHeroEnergyValue", false)]
public float conHeroEnergyValue;

 /// <summary>
 /// 能量上限
 /// </summary>
[DataClassField("conMaxEnergy", false)]
public int conMaxEnergy;

 /// <summary>
 /// 白色品质成长值
 /// </summary>
[DataClassField("conWhiteGrow", false)]
public int conWhiteGrow;

 /// <summary>
 /// 绿色品质成长值
 /// </summary>
[DataClassField("conGreenGrow", false)]
public float conGreenGrow;

 /// <summary>
 /// 蓝色品质成长值
 /// </summary>
[DataClassField("conBlueGrow", false)]
public float conBlueGrow;

 /// <summary>
 /// 紫色品质成长值
 /// </summary>
[DataClassField("conPurpleGrow", false)]
public float conPurpleGrow;

 /// <summary>
 /// 一星成长
 /// </summary>
[DataClassField("conStar1Grow", false)]
public int conStar1Grow;

 /// <summary>
 /// 二星成长
 /// </summary>
[DataClassField("conStar2Grow", false)]
public float conStar2Grow;

 /// <summary>
 /// 三星成长
 /// </summary>
[DataClassField("conStar3Grow", false)]
public float conStar3Grow;

 /// <summary>
 /// 四星成长
 /// </summary>
[DataClassField("conStar4Grow", false)]
public float conStar4Grow;

 /// <summary>
 /// 主属性1000点加成攻击力
 /// </summary>
[DataClassField("conMainAttributeAttackGrow", false)]
public int conMainAttributeAttackGrow;

 /// <summary>
 /// 生命加成系数
 /// </summary>
[DataClassField("conMaxLifeGrow", false)]
public int conMaxLifeGrow;

 /// <summary>
 /// 法强生命系数
 /// </summary>
[DataClassField("conMagicStrengthGrow", false)]
public float conMagicStrengthGrow;

 /// <summary>
 /// 护甲生成系数
 /// </summary>
[DataClassField("conPhysicalArmorGrow", false)]
public float conPhysicalArmorGrow;

 /// <summary>
 /// 攻速加成系数
 /// </summary>
[DataClassField("conAttackSpeedGrow", false)]
public float conAttackSpeedGrow;

 /// <summary>
 /// 生命恢复速率
 /// </summary>
[DataClassField("conLifeRecoverGrow", false)]
public int conLifeRecoverGrow;

 /// <summary>
 /// 能量回复速率
 /// </summary>
[DataClassField("conEnergyRecoverGrow", false)]
public float conEnergyRecoverGrow;

 /// <summary>
 /// 每次攻击回复能量速率
 /// </summary>
[DataClassField("conAttackEnergyRecover2", false)]
public int conAttackEnergyRecover2;

 /// <summary>
 /// 每次被击回复能量速率
 /// </summary>
[DataClassField("conHitEnergyRecover2", false)]
public int conHitEnergyRecover2;

 /// <summary>
 /// 每点生命所加战斗力
 /// </summary>
[DataClassField("conLifeBattlePoint", false)]
public float conLifeBattlePoint;

 /// <summary>
 /// 每点物攻所加战斗力
 /// </summary>
[DataClassField("conPhysicalAttackBattlePoint", false)]
public float conPhysicalAttackBattlePoint;

 /// <summary>
 /// 每点魔攻所加战斗力
 /// </summary>
[DataClassField("conMagicalAttackBattlePoint", false)]
public float conMagicalAttackBattlePoint;

 /// <summary>
 /// 每点物防所加战斗力
 /// </summary>
[DataClassField("conPhysicalDefenceBattlePoint", false)]
public int conPhysicalDefenceBattlePoint;

 /// <summary>
 /// 每点魔防所加战斗力
 /// </summary>
[DataClassField("conMagicalDefenceBattlePoint", false)]
public int conMagicalDefenceBattlePoint;

 /// <summary>
 /// 每点的攻速加成所得出的数值
 /// </summary>
[DataClassField("conAttackSpeedPoint", false)]
public int conAttackSpeedPoint;

 /// <summary>
 /// 每点的暴击所获战斗力
 /// </summary>
[DataClassField("conCriticalRateBattlePoint", false)]
public int conCriticalRateBattlePoint;

 /// <summary>
 /// 每点的生命回复速度所获战斗力
 /// </summary>
[DataClassField("conLifeRecoverBattlePoint", false)]
public float conLifeRecoverBattlePoint;

 /// <summary>
 /// 每点的能量回复所获得战斗力
 /// </summary>
[DataClassField("conEnergyRecoverBattlePoint", false)]
public float conEnergyRecoverBattlePoint;

 /// <summary>
 /// 每点的闪避所获得战斗力
 /// </summary>
[DataClassField("conDodgeBattlePoint", false)]
public int conDodgeBattlePoint;

 /// <summary>
 /// 每点的吸血所获得战斗力
 /// </summary>
[DataClassField("conDrainLifeBattlePoint", false)]
public int conDrainLifeBattlePoint;

 /// <summary>
 /// 每点的治疗增强所获战斗力
 /// </summary>
[DataClassField("conHealEffectBattlePoint", false)]
public int conHealEffectBattlePoint;

 /// <summary>
 /// 每个技能固定加的战斗力
 /// </summary>
[DataClassField("conSkillBaseBattlePoint", false)]
public int conSkillBaseBattlePoint;

 /// <summary>
 /// 每个技能Lv所加成的战斗力
 /// </summary>
[DataClassField("conSkillLevelBattlePoint", false)]
public float conSkillLevelBattlePoint;

 /// <summary>
 /// 暴击伤害值所得出的战斗力
 /// </summary>
[DataClassField("conCriticalPowerBattlePoint", false)]
public int conCriticalPowerBattlePoint;

 /// <summary>
 /// 对战排名奖励随排名上升的增加系数（排名奖励 = 基础奖励 + 排名 * 随排名上升的增加系数）
 /// </summary>
[DataClassField("conArenaScoreGoldReward", false)]
public int conArenaScoreGoldReward;

 /// <summary>
 /// 对战排名奖励随排名上升的增加系数（排名奖励 = 基础奖励 + 排名 * 随排名上升的增加系数）
 /// </summary>
[DataClassField("conArenaScoreDiamondReward", false)]
public float conArenaScoreDiamondReward;

 /// <summary>
 /// 对战排名奖励随排名上升的增加系数（排名奖励 = 基础奖励 + 排名 * 随排名上升的增加系数）
 /// </summary>
[DataClassField("conArenaScoreDebrisReward", false)]
public float conArenaScoreDebrisReward;

 /// <summary>
 /// 对战排名奖励基础奖励数值
 /// </summary>
[DataClassField("conArenaBaseGoldReward", false)]
public int conArenaBaseGoldReward;

 /// <summary>
 /// 对战排名奖励基础奖励数值
 /// </summary>
[DataClassField("conArenaBaseDiamondReward", false)]
public int conArenaBaseDiamondReward;

 /// <summary>
 /// 对战排名奖励基础奖励数值
 /// </summary>
[DataClassField("conArenaBaseDebrisReward", false)]
public int conArenaBaseDebrisReward;

 /// <summary>
 /// PVP环境下的伤害减免系数（同怪物间对战时的伤害 = 原伤害 * 伤害减免系数）
 /// </summary>
[DataClassField("conPVPDamageReduction", false)]
public float conPVPDamageReduction;

 /// <summary>
 /// 基础暴击伤害值
 /// </summary>
[DataClassField("conCriticalPower", false)]
public float conCriticalPower;

 /// <summary>
 /// 初始基础暴击伤害值
 /// </summary>
[DataClassField("conInitialCriticalPower", false)]
public int conInitialCriticalPower;

 /// <summary>
 /// 能量公式系数1
 /// </summary>
[DataClassField("conEnergyFactor1", false)]
public float conEnergyFactor1;

 /// <summary>
 /// 能量公式系数2
 /// </summary>
[DataClassField("conEnergyFactor2", false)]
public float conEnergyFactor2;

 /// <summary>
 /// 能量公式系数3
 /// </summary>
[DataClassField("conEnergyFactor3", false)]
public float conEnergyFactor3;

 /// <summary>
 /// 魔防加成系数
 /// </summary>
[DataClassField("conMagicalDefenceGrow", false)]
public float conMagicalDefenceGrow;

 /// <summary>
 /// 角色创建所需的具体费用类型和数值数组
 /// </summary>
[DataClassField("createCostList", false)]
public string[] createCostList;

 /// <summary>
 /// 应用评价奖励
 /// </summary>
[DataClassField("appraiseReward", false)]
public int appraiseReward;

 /// <summary>
 /// 分享奖励
 /// </summary>
[DataClassField("shareReward", false)]
public int shareReward;

 /// <summary>
 /// 支付错误码
 /// </summary>
[DataClassField("payError", false)]
public string payError;

 /// <summary>
 /// 分享地址
 /// </summary>
[DataClassField("shareLink", false)]
public string shareLink;

 /// <summary>
 /// vip可以提升到玩家最高等级
 /// </summary>
[DataClassField("vipLevelMax", false)]
public int vipLevelMax;

 /// <summary>
 /// vip开启双倍速度所需的等级
 /// </summary>
[DataClassField("vipLevelTwoQuick", false)]
public int vipLevelTwoQuick;

 /// <summary>
 /// vip开启三倍速度所需的等级
 /// </summary>
[DataClassField("vipLevelThreeQuick", false)]
public int vipLevelThreeQuick;

 /// <summary>
 /// vip开启自动战斗所需的等级
 /// </summary>
[DataClassField("vipLevelAuto", false)]
public int vipLevelAuto;

 /// <summary>
 /// 好评地址
 /// </summary>
[DataClassField("commentLink", false)]
public string commentLink;

 /// <summary>
 /// vip开启扫荡所需等级
 /// </summary>
[DataClassField("vipLevelRemedy", false)]
public int vipLevelRemedy;

 /// <summary>
 /// vip开启一键扫荡所需等级
 /// </summary>
[DataClassField("vipLevelSweepAll", false)]
public int vipLevelSweepAll;

 /// <summary>
 /// vip开启关卡扫荡所需等级
 /// </summary>
[DataClassField("vipLevelSweepCrusade", false)]
public int vipLevelSweepCrusade;

 /// <summary>
 /// vip开启海上对战等级
 /// </summary>
[DataClassField("vipLevelWharf", false)]
public int vipLevelWharf;

 /// <summary>
 /// VIP开启宝物寻宝所需等级
 /// </summary>
[DataClassField("vipLevelTreasure", false)]
public int vipLevelTreasure;

 /// <summary>
 /// FacebookLinkChinese
 /// </summary>
[DataClassField("FacebookLinkChinese", false)]
public string facebookLinkChinese;

 /// <summary>
 /// FacebookLinkEnglish
 /// </summary>
[DataClassField("FacebookLinkEnglish", false)]
public string facebookLinkEnglish;

 /// <summary>
 /// FacebookLinkTH
 /// </summary>
[DataClassField("FacebookLinkTH", false)]
public string facebookLinkTH;

 /// <summary>
 /// FacebookLinkVI
 /// </summary>
[DataClassField("FacebookLinkVI", false)]
public string facebookLinkVI;

 /// <summary>
 /// 下载地址
 /// </summary>
[DataClassField("DownloadLink", false)]
public string downloadLink;

 /// <summary>
 /// 游戏账号ID
 /// </summary>
[DataClassField("ShareID", false)]
public string shareID;

 /// <summary>
 /// 微信ID
 /// </summary>
[DataClassField("WeiXinID", false)]
public string weiXinID;

}
