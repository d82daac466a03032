using System;
using UnityEngine;

/// <summary>
/// 公会BOSS表
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data009999.json")]
[DataBaseClass(typeof(GuildBossDetailDataStore))]
public class GuildBossDetailMetadata : BaseMetadata
{
	/// <summary>
	/// BossID
	/// </summary>
	[DataClassField("bossID", false)]
	public int bossID;
	/// <summary>
	/// 基础能量消耗
	/// </summary>
	[DataClassField("energyCost", false)]
	public int energyCost = 0;
	/// <summary>
	/// 基础时间消耗
	/// </summary>
	[DataClassField("timeCost", false)]
	public int timeCost = 0;
	/// <summary>
	/// 基础复活钻石
	/// </summary>
	[DataClassField("timeDiamond", false)]
	public int timeDiamond = 0;
	/// <summary>
	/// 守卫BOSS表
	/// </summary>
	[DataClassField("defenceBossList", false)]
	public int defenceBossList = 0;
	/// <summary>
	/// BOSS强化表
	/// </summary>
	[DataClassField("bossBuffList", false)]
	public int[] bossBuffList;
	/// <summary>
	/// Boss名称
	/// </summary>
	[DataClassField("bossName", false)]
	public string bossName;
	/// <summary>
	/// BOSS名称国际化id
	/// </summary>
	[DataClassField("bossNameID", false)]
	public int bossNameID = 0;
	/// <summary>
	/// BackGround
	/// </summary>
	[DataClassField("BGType", false)]
	public int[] bGType;
	/// <summary>
	/// 个人奖励金币
	/// </summary>
	[DataClassField("personageGold", false)]
	public int personageGold = 0;
	/// <summary>
	/// 个人奖励钻石
	/// </summary>
	[DataClassField("personageDiamond", false)]
	public int personageDiamond = 0;
	/// <summary>
	/// 个人奖励公会贡献
	/// </summary>
	[DataClassField("personageGuildContribution", false)]
	public int personageGuildContribution = 0;
	/// <summary>
	/// 个人击杀奖励道具
	/// </summary>
	[DataClassField("personageItem", false)]
	public int[] personageItem;
	/// <summary>
	/// 个人击杀道具数量
	/// </summary>
	[DataClassField("personageItemNumber", false)]
	public int[] personageItemNumber;
	/// <summary>
	/// 公会成员最后一击翻倍
	/// </summary>
	[DataClassField("finalKillDouble", false)]
	public int finalKillDouble = 0;
	/// <summary>
	/// 公会集体击杀奖励
	/// </summary>
	[DataClassField("collectivityGuildReward", false)]
	public string[] collectivityGuildReward;
	/// <summary>
	/// 公会集体击杀奖励金币
	/// </summary>
	[DataClassField("collectivityGuildRewardGold", false)]
	public int collectivityGuildRewardGold = 0;
	/// <summary>
	/// BOSS血量
	/// </summary>
	[DataClassField("bossHP", false)]
	public int bossHP = 0;
	/// <summary>
	/// BOSS开启消耗公会资金
	/// </summary>
	[DataClassField("challengeCostFund", false)]
	public int challengeCostFund = 0;
	/// <summary>
	/// Boss开启消耗道具
	/// </summary>
	[DataClassField("challengeCostItem", false)]
	public string challengeCostItem;
		/// <summary>
	/// BOSS伤害上限系数
	/// </summary>
	[DataClassField("maxDamageFactor", false)]
	public float maxDamageFactor;
	/// <summary>
	/// BOSS介绍
	/// </summary>
	[DataClassField("bossDescription", false)]
	public string bossDescription;
	/// <summary>
	/// BOSS介绍国际化id
	/// </summary>
	[DataClassField("bossDescriptionID", false)]
	public int bossDescriptionID = 0;
	/// <summary>
	/// 公会科技提高成就点和攻击
	/// </summary>
	[DataClassField("collectivityGuildtechnology", false)]
	public string[] collectivityGuildtechnology;
}
