using System;
using UnityEngine;

/// <summary>
/// 怪物表
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data001414.json")]
[DataBaseClass(typeof(MonsterDataStore))]
public class MonsterMetadata : BaseMetadata
{
	/// <summary>
	/// 怪物ID
	/// </summary>
	[DataClassField("monsterID", false)]
	public int monsterID;
	/// <summary>
	/// 英雄ID
	/// </summary>
	[DataClassField("heroID", false)]
	public int heroID = 0;
	/// <summary>
	/// 英雄等级
	/// </summary>
	[DataClassField("heroLevel", false)]
	public int heroLevel = 0;
	/// <summary>
	/// 英雄品质
	/// </summary>
	[DataClassField("heroColour", false)]
	public int heroColour = 0;
	/// <summary>
	/// 英雄星级
	/// </summary>
	[DataClassField("heroStar", false)]
	public int heroStar = 0;
	/// <summary>
	/// 英雄配置装备
	/// </summary>
	[DataClassField("heroEquip", false)]
	public int[] heroEquip;
	/// <summary>
	/// 附魔者配置
	/// </summary>
	[DataClassField("equipSagecraft", false)]
	public int[] equipSagecraft;
	/// <summary>
	/// 是否为BOSS
	/// </summary>
	[DataClassField("ifBoss", false)]
	public bool ifBoss = false;
	/// <summary>
	/// 品质
	/// </summary>
	[DataClassField("quality", false)]
	public int quality=0;
	/// <summary>
	/// 技能1等级
	/// </summary>
	[DataClassField("skill1Level", false)]
	public int skill1Level = 0;
	/// <summary>
	/// 技能2等级
	/// </summary>
	[DataClassField("skill2Level", false)]
	public int skill2Level = 0;
	/// <summary>
	/// 技能3等级
	/// </summary>
	[DataClassField("skill3Level", false)]
	public int skill3Level = 0;
	/// <summary>
	/// 技能4等级
	/// </summary>
	[DataClassField("skill4Level", false)]
	public int skill4Level = 0;
	/// <summary>
	/// 化身选择配置
	/// </summary>
	[DataClassField("avatarIndex", false)]
	public int avatarIndex = 0;
}
