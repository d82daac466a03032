using System;
using UnityEngine;

/// <summary>
/// 英雄配置
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data000101.json")]
[DataBaseClass(typeof(HeroDataStore))]
public class HeroMetadata : BaseMetadata
{
	/// <summary>
	/// 英雄ID
	/// </summary>
	[DataClassField("heroID", false)]
	public int heroID;
	/// <summary>
	/// 英雄名称
	/// </summary>
	[DataClassField("heroName", false)]
	public string heroName;
	/// <summary>
	/// 英雄名称ID
	/// </summary>
	[DataClassField("heroNameID", false)]
	public int heroNameID = 0;
	/// <summary>
	/// 英雄描述
	/// </summary>
	[DataClassField("heroDescription", false)]
	public string heroDescription;
	/// <summary>
	/// 英雄描述国际化
	/// </summary>
	[DataClassField("heroDescriptionID", false)]
	public int heroDescriptionID = 0;
	/// <summary>
	/// 英雄最大生命
	/// </summary>
	[DataClassField("maxHp", false)]
	public int maxHp = 0;
	/// <summary>
	/// 英雄初始攻击力
	/// </summary>
	[DataClassField("physicalAttack", false)]
	public int physicalAttack = 0;
	/// <summary>
	/// 法术强度
	/// </summary>
	[DataClassField("magicalAttack", false)]
	public int magicalAttack = 0;
	/// <summary>
	/// 物理防御
	/// </summary>
	[DataClassField("physicalDefense", false)]
	public int physicalDefense = 0;
	/// <summary>
	/// 法术抵抗
	/// </summary>
	[DataClassField("magicalDefense", false)]
	public int magicalDefense = 0;
	/// <summary>
	/// 物理暴击几率
	/// </summary>
	[DataClassField("PhysicalActCritRate", false)]
	public int physicalActCritRate = 0;
	/// <summary>
	/// 法术暴击几率
	/// </summary>
	[DataClassField("magicalActCriRate", false)]
	public int magicalActCriRate = 0;
	/// <summary>
	/// 每秒魔法恢复
	/// </summary>
	[DataClassField("recoverMp", false)]
	public int recoverMp = 0;
	/// <summary>
	/// 每5秒生命恢复
	/// </summary>
	[DataClassField("recoverHp", false)]
	public int recoverHp = 0;
	/// <summary>
	/// 英雄编号
	/// </summary>
	[DataClassField("heroNumber", false)]
	public int heroNumber;
	/// <summary>
	/// 攻击距离
	/// </summary>
	[DataClassField("attackDistance", false)]
	public float attackDistance = 0;
	/// <summary>
	/// 攻击间隔
	/// </summary>
	[DataClassField("attckInterval", false)]
	public int attckInterval = 0;
	/// <summary>
	/// 行动速度
	/// </summary>
	[DataClassField("speed", false)]
	public int speed=0;
	/// <summary>
	/// 英雄初始法力
	/// </summary>
	[DataClassField("maxMp", false)]
	public int maxMp=0;
	/// <summary>
	/// 英雄技能
	/// </summary>
	[DataClassField("skill0ID", false)]
	public int skill0ID = 0;
	/// <summary>
	/// 英雄技能1
	/// </summary>
	[DataClassField("skill1ID", false)]
	public int skill1ID = 0;
	/// <summary>
	/// 英雄技能2
	/// </summary>
	[DataClassField("skill2ID", false)]
	public int skill2ID = 0;
	/// <summary>
	/// 英雄技能3
	/// </summary>
	[DataClassField("skill3ID", false)]
	public int skill3ID = 0;
	/// <summary>
	/// 英雄技能4
	/// </summary>
	[DataClassField("skill4ID", false)]
	public int skill4ID = 0;
	/// <summary>
	/// 攻击距离类型
	/// </summary>
	[DataClassField("attackDistanceType", false)]
	public int attackDistanceType = 0;
	/// <summary>
	/// 英雄定位
	/// </summary>
	[DataClassField("heroPosition", false)]
	public int heroPosition = 0;
	/// <summary>
	/// 主属性
	/// </summary>
	[DataClassField("mainAttribute", false)]
	public int mainAttribute = 0;
	/// <summary>
	/// 每级加成
	/// </summary>
	[DataClassField("powerDevoValue", false)]
	public float powerDevoValue;
	/// <summary>
	/// 每级加成
	/// </summary>
	[DataClassField("agilityDevoValue", false)]
	public float agilityDevoValue;
	/// <summary>
	/// 每级加成
	/// </summary>
	[DataClassField("intellDevoValue", false)]
	public float intellDevoValue;
	/// <summary>
	/// 力量
	/// </summary>
	[DataClassField("power", false)]
	public int power = 0;
	/// <summary>
	/// 敏捷
	/// </summary>
	[DataClassField("agility", false)]
	public int agility = 0;
	/// <summary>
	/// 智力
	/// </summary>
	[DataClassField("intelligence", false)]
	public int intelligence = 0;
	/// <summary>
	/// 攻速加成
	/// </summary>
	[DataClassField("attackSpeedAddition", false)]
	public int attackSpeedAddition = 0;
	/// <summary>
	/// 暴击降低
	/// </summary>
	[DataClassField("critRate", false)]
	public int critRate = 0;
	/// <summary>
	/// 穿甲
	/// </summary>
	[DataClassField("physicalDefenseStrike", false)]
	public int physicalDefenseStrike = 0;
	/// <summary>
	/// 魔穿
	/// </summary>
	[DataClassField("magicalDefenseStrike", false)]
	public int magicalDefenseStrike = 0;
	/// <summary>
	/// 闪躲
	/// </summary>
	[DataClassField("dodage", false)]
	public int dodage = 0;
	/// <summary>
	/// 吸血
	/// </summary>
	[DataClassField("suckBlood", false)]
	public int suckBlood = 0;
	/// <summary>
	/// 治疗加成
	/// </summary>
	[DataClassField("cureEffect", false)]
	public int cureEffect = 0;
	/// <summary>
	/// 可装备详单
	/// </summary>
	[DataClassField("equipmentStrategyIDs", false)]
	public int[] equipmentStrategyIDs;
	/// <summary>
	/// 技能1能力升级表
	/// </summary>
	[DataClassField("skill1Up", false)]
	public int[] skill1Up;
	/// <summary>
	/// 技能2能力升级表
	/// </summary>
	[DataClassField("skill2Up", false)]
	public int[] skill2Up;
	/// <summary>
	/// 技能3能力升级表
	/// </summary>
	[DataClassField("skill3Up", false)]
	public int[] skill3Up;
	/// <summary>
	/// 技能4能力升级表
	/// </summary>
	[DataClassField("skill4Up", false)]
	public int[] skill4Up;
	/// <summary>
	/// 英雄碎片ID
	/// </summary>
	[DataClassField("heroDebrisID", false)]
	public int heroDebrisID = 0;
	/// <summary>
	/// 该英雄的羁绊英雄表
	/// </summary>
	[DataClassField("tacitHeroID", false)]
	public int[] tacitHeroID;
	/// <summary>
	/// 羁绊需求英雄数量
	/// </summary>
	[DataClassField("tacitNumber", false)]
	public int[] tacitNumber;
	/// <summary>
	/// 模型头像
	/// </summary>
	[DataClassField("heroIcon", false)]
	public string heroIcon;
	/// <summary>
	/// 模型ID
	/// </summary>
	[DataClassField("heroModelID", false)]
	public int heroModelID = 0;
	/// <summary>
	/// 英雄背景图
	/// </summary>
	[DataClassField("heroBGpicture", false)]
	public string heroBGpicture;
	/// <summary>
	/// 英雄稀有度，资源分包用
	/// </summary>
	[DataClassField("heroRarity", false)]
	public int heroRarity = 0;
	/// <summary>
	/// 英雄拥有的化身列表
	/// </summary>
	[DataClassField("avatarList", false)]
	public int[] avatarList;
	/// <summary>
	/// 英雄背景样式
	/// </summary>
	[DataClassField("heroBGType", false)]
	public int heroBGType = 0;

}
