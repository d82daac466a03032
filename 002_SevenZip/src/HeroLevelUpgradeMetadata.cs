using System;
using UnityEngine;

/// <summary>
/// 英雄升级表
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data002424.json")]
[DataBaseClass(typeof(HeroLevelUpgradeDataStore))]
public class HeroLevelUpgradeMetadata : BaseMetadata
{
	/// <summary>
	/// 英雄等级
	/// </summary>
	[DataClassField("heroLevel", false)]
	public int heroLevel;
	/// <summary>
	/// 升级所需经验
	/// </summary>
	[DataClassField("heroEXP", false)]
	public int heroEXP = 0;
	/// <summary>
	/// 需要品质
	/// </summary>
	[DataClassField("needQuality", false)]
	public int needQuality = 0;
	/// <summary>
	/// 需要星级
	/// </summary>
	[DataClassField("needStar", false)]
	public int needStar = 0;
}
