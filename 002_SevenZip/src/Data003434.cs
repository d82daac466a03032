using UnityEngine;
				[DataClass("Assets/Package/Editor/JsonFiles/data003434.json")]
				public class Data003434
				{
					/// <summary>
					/// 编号
					/// </summary>
					[DataClassField("ID",false)]
					public int iD;
					/// <summary>
					/// 角色和技能与宠物的最大等级差距
					/// </summary>
					[DataClassField("conMaxLvGap",false)]
					public int conMaxLvGap;
					/// <summary>
					/// 闪避率
					/// </summary>
					[DataClassField("conEvade",false)]
					public float conEvade;
					/// <summary>
					/// 占优命中的等级差
					/// </summary>
					[DataClassField("conLvDominantEvade",false)]
					public int conLvDominantEvade;
					/// <summary>
					/// 命中闪避等级占优额外影响
					/// </summary>
					[DataClassField("conMaxEvadeRate",false)]
					public int conMaxEvadeRate;
					/// <summary>
					/// 暴击率
					/// </summary>
					[DataClassField("conCritical",false)]
					public int conCritical;
					/// <summary>
					/// 暴击等级影响 （暴击率=暴击率+暴击影响*等级差）
					/// </summary>
					[DataClassField("conLvDominantCritical",false)]
					public float conLvDominantCritical;
					/// <summary>
					/// 暴击率额外影响
					/// </summary>
					[DataClassField("conMaxCriticalRate",false)]
					public int conMaxCriticalRate;
					/// <summary>
					/// 物理护盾减伤公式
					/// </summary>
					[DataClassField("conPhysicalArmor",false)]
					public float conPhysicalArmor;
					/// <summary>
					/// 魔法强度减伤公式
					/// </summary>
					[DataClassField("conMagicStrength",false)]
					public float conMagicStrength;
					/// <summary>
					/// 魔法护盾减伤公式
					/// </summary>
					[DataClassField("conMagicResist",false)]
					public float conMagicResist;
					/// <summary>
					/// 每点物理伤害、魔法伤害吸血量
					/// </summary>
					[DataClassField("conLifeDrain",false)]
					public float conLifeDrain;
					/// <summary>
					/// 每秒生命回复公式
					/// </summary>
					[DataClassField("conConstantLifeRecover",false)]
					public float conConstantLifeRecover;
					/// <summary>
					/// 生命回复间隔帧数
					/// </summary>
					[DataClassField("conLifeRecoverInterval",false)]
					public int conLifeRecoverInterval;
					/// <summary>
					/// 时间获取能量公式用数
					/// </summary>
					[DataClassField("conAttackEnergyRecover",false)]
					public float conAttackEnergyRecover;
					/// <summary>
					/// 物理伤害获取能量/每点物理伤害和魔法伤害
					/// </summary>
					[DataClassField("conHitEnergyRecover",false)]
					public float conHitEnergyRecover;
					/// <summary>
					/// 被攻击能量回复公式系数
					/// </summary>
					[DataClassField("conHeroEnergyValue",false)]
					public float conHeroEnergyValue;
					/// <summary>
					/// 宠物最大能量
					/// </summary>
					[DataClassField("conMaxEnergy",false)]
					public int conMaxEnergy;
					/// <summary>
					/// 白卡成长值
					/// </summary>
					[DataClassField("conWhiteGrow",false)]
					public int conWhiteGrow;
					/// <summary>
					/// 绿卡成长值
					/// </summary>
					[DataClassField("conGreenGrow",false)]
					public float conGreenGrow;
					/// <summary>
					/// 蓝卡成长值
					/// </summary>
					[DataClassField("conBlueGrow",false)]
					public float conBlueGrow;
					/// <summary>
					/// 紫卡成长值
					/// </summary>
					[DataClassField("conPurpleGrow",false)]
					public float conPurpleGrow;
					/// <summary>
					/// 星阶影响 - 1星
					/// </summary>
					[DataClassField("conStar1Grow",false)]
					public int conStar1Grow;
					/// <summary>
					/// 星阶影响 - 2星
					/// </summary>
					[DataClassField("conStar2Grow",false)]
					public float conStar2Grow;
					/// <summary>
					/// 星阶影响 - 3星
					/// </summary>
					[DataClassField("conStar3Grow",false)]
					public float conStar3Grow;
					/// <summary>
					/// 星阶影响 - 4星
					/// </summary>
					[DataClassField("conStar4Grow",false)]
					public float conStar4Grow;
					/// <summary>
					/// 主属性攻击成长
					/// </summary>
					[DataClassField("conMainAttributeAttackGrow",false)]
					public int conMainAttributeAttackGrow;
					/// <summary>
					/// 生命值成长
					/// </summary>
					[DataClassField("conMaxLifeGrow",false)]
					public int conMaxLifeGrow;
					/// <summary>
					/// 魔法强度成长
					/// </summary>
					[DataClassField("conMagicStrengthGrow",false)]
					public float conMagicStrengthGrow;
					/// <summary>
					/// 物理护盾成长
					/// </summary>
					[DataClassField("conPhysicalArmorGrow",false)]
					public float conPhysicalArmorGrow;
					/// <summary>
					/// 攻速成长
					/// </summary>
					[DataClassField("conAttackSpeedGrow",false)]
					public float conAttackSpeedGrow;
					/// <summary>
					/// 生命回复成长
					/// </summary>
					[DataClassField("conLifeRecoverGrow",false)]
					public int conLifeRecoverGrow;
					/// <summary>
					/// 能量回复成长
					/// </summary>
					[DataClassField("conEnergyRecoverGrow",false)]
					public float conEnergyRecoverGrow;
					/// <summary>
					/// 回能公式修正常数 - 攻击
					/// </summary>
					[DataClassField("conAttackEnergyRecover2",false)]
					public int conAttackEnergyRecover2;
					/// <summary>
					/// 回能公式修正常数-受击
					/// </summary>
					[DataClassField("conHitEnergyRecover2",false)]
					public int conHitEnergyRecover2;
					/// <summary>
					/// 生命值战力对应比例
					/// </summary>
					[DataClassField("conLifeBattlePoint",false)]
					public float conLifeBattlePoint;
					/// <summary>
					/// 物理攻击战力对应比例
					/// </summary>
					[DataClassField("conPhysicalAttackBattlePoint",false)]
					public float conPhysicalAttackBattlePoint;
					/// <summary>
					/// 魔法强度战力对应比例
					/// </summary>
					[DataClassField("conMagicalAttackBattlePoint",false)]
					public float conMagicalAttackBattlePoint;
					/// <summary>
					/// 物理护盾战力对应比例
					/// </summary>
					[DataClassField("conPhysicalDefenceBattlePoint",false)]
					public int conPhysicalDefenceBattlePoint;
					/// <summary>
					/// 魔法护盾战力对应比例
					/// </summary>
					[DataClassField("conMagicalDefenceBattlePoint",false)]
					public int conMagicalDefenceBattlePoint;
					/// <summary>
					/// 攻速战力对应比例
					/// </summary>
					[DataClassField("conAttackSpeedPoint",false)]
					public int conAttackSpeedPoint;
					/// <summary>
					/// 暴击率战力对应比例
					/// </summary>
					[DataClassField("conCriticalRateBattlePoint",false)]
					public int conCriticalRateBattlePoint;
					/// <summary>
					/// 生命回复战力对应比例
					/// </summary>
					[DataClassField("conLifeRecoverBattlePoint",false)]
					public float conLifeRecoverBattlePoint;
					/// <summary>
					/// 能量回复战力对应比例
					/// </summary>
					[DataClassField("conEnergyRecoverBattlePoint",false)]
					public float conEnergyRecoverBattlePoint;
					/// <summary>
					/// 闪避战力对应比例
					/// </summary>
					[DataClassField("conDodgeBattlePoint",false)]
					public int conDodgeBattlePoint;
					/// <summary>
					/// 吸血战力对应比例
					/// </summary>
					[DataClassField("conDrainLifeBattlePoint",false)]
					public int conDrainLifeBattlePoint;
					/// <summary>
					/// 治疗效果战力对应比例
					/// </summary>
					[DataClassField("conHealEffectBattlePoint",false)]
					public int conHealEffectBattlePoint;
					/// <summary>
					/// 技能基础战力
					/// </summary>
					[DataClassField("conSkillBaseBattlePoint",false)]
					public int conSkillBaseBattlePoint;
					/// <summary>
					/// 技能等级修正系数
					/// </summary>
					[DataClassField("conSkillLevelBattlePoint",false)]
					public float conSkillLevelBattlePoint;
					/// <summary>
					/// 暴击战力对应比例
					/// </summary>
					[DataClassField("conCriticalPowerBattlePoint",false)]
					public int conCriticalPowerBattlePoint;
					/// <summary>
					/// 竞技场每点积分多少金币的奖励
					/// </summary>
					[DataClassField("conArenaScoreGoldReward",false)]
					public int conArenaScoreGoldReward;
					/// <summary>
					/// 竞技场每点积分和每级提供多少钻石的奖励
					/// </summary>
					[DataClassField("conArenaScoreDiamondReward",false)]
					public float conArenaScoreDiamondReward;
					/// <summary>
					/// 竞技场每点积分和每级奖励多少英雄碎片
					/// </summary>
					[DataClassField("conArenaScoreDebrisReward",false)]
					public float conArenaScoreDebrisReward;
					/// <summary>
					/// 竞技场每级金币奖励
					/// </summary>
					[DataClassField("conArenaBaseGoldReward",false)]
					public int conArenaBaseGoldReward;
					/// <summary>
					/// 竞技场其他奖励
					/// </summary>
					[DataClassField("conArenaBaseDiamondReward",false)]
					public int conArenaBaseDiamondReward;
					/// <summary>
					/// 竞技场其他奖励
					/// </summary>
					[DataClassField("conArenaBaseDebrisReward",false)]
					public int conArenaBaseDebrisReward;
					/// <summary>
					/// PVP模式的伤害 - 上限
					/// </summary>
					[DataClassField("conPVPDamageReduction",false)]
					public float conPVPDamageReduction;
					/// <summary>
					/// 参照criticalPower的设定（战力参数）
					/// </summary>
					[DataClassField("conCriticalPower",false)]
					public float conCriticalPower;
					/// <summary>
					/// 无装备或宠物时的默认暴击效果
					/// </summary>
					[DataClassField("conInitialCriticalPower",false)]
					public int conInitialCriticalPower;
					/// <summary>
					/// 回能公式修正参数
					/// </summary>
					[DataClassField("conEnergyFactor1",false)]
					public float conEnergyFactor1;
					/// <summary>
					/// 战斗中回能公式参数
					/// </summary>
					[DataClassField("conEnergyFactor2",false)]
					public float conEnergyFactor2;
					/// <summary>
					/// 战斗中回能公式参数
					/// </summary>
					[DataClassField("conEnergyFactor3",false)]
					public float conEnergyFactor3;
					/// <summary>
					/// 魔法护盾成长
					/// </summary>
					[DataClassField("conMagicalDefenceGrow",false)]
					public float conMagicalDefenceGrow;
					/// <summary>
					/// 创建角色的英雄ID，前端会引用这一配置
					/// </summary>
					[DataClassField("createCostList",false)]
					public string[] createCostList;
					/// <summary>
					/// 评价奖励
					/// </summary>
					[DataClassField("appraiseReward",false)]
					public int appraiseReward;
					/// <summary>
					/// 分享奖励
					/// </summary>
					[DataClassField("shareReward",false)]
					public int shareReward;
					/// <summary>
					/// 支付问题处理说明
					/// </summary>
					[DataClassField("payError",false)]
					public string payError;
					/// <summary>
					/// 分享应用链接
					/// </summary>
					[DataClassField("shareLink",false)]
					public string shareLink;
					/// <summary>
					/// vip最大等级
					/// </summary>
					[DataClassField("vipLevelMax",false)]
					public int vipLevelMax;
					/// <summary>
					/// VIP购买两倍快速战斗等级
					/// </summary>
					[DataClassField("vipLevelTwoQuick",false)]
					public int vipLevelTwoQuick;
					/// <summary>
					/// VIP购买三倍快速战斗等级
					/// </summary>
					[DataClassField("vipLevelThreeQuick",false)]
					public int vipLevelThreeQuick;
					/// <summary>
					/// VIP开启自动战斗
					/// </summary>
					[DataClassField("vipLevelAuto",false)]
					public int vipLevelAuto;
					/// <summary>
					/// google商店评论链接
					/// </summary>
					[DataClassField("commentLink",false)]
					public string commentLink;
				}
