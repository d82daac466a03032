using System;
using UnityEngine;

/// <summary>
/// 英雄进阶消耗
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data002121.json")]
[DataBaseClass(typeof(HeroStarUpCostDataStore))]
public class HeroStarUpCostMetadata : BaseMetadata
{
	/// <summary>
	/// 进阶
	/// </summary>
	[DataClassField("ID", false)]
	public int iD;
	/// <summary>
	/// 英雄品质
	/// </summary>
	[DataClassField("heroColour", false)]
	public int heroColour;
	/// <summary>
	/// 目标星级
	/// </summary>
	[DataClassField("heroStar", false)]
	public int heroStar;
	/// <summary>
	/// 消耗金币
	/// </summary>
	[DataClassField("goldCost", false)]
	public int goldCost = 0;
	/// <summary>
	/// 消耗碎片
	/// </summary>
	[DataClassField("debrisCost", false)]
	public int debrisCost = 0;
	/// <summary>
	/// 道具ID
	/// </summary>
	[DataClassField("itemIDs", false)]
	public int[] itemIDs;
	/// <summary>
	/// 道具数量
	/// </summary>
	[DataClassField("itemNumber", false)]
	public int[] itemNumber;
	/// <summary>
	/// 全能碎片id
	/// </summary>
	[DataClassField("allPowerDebrisID", false)]
	public int allPowerDebrisID;
	/// <summary>
	/// 最多消耗英雄通用碎片
	/// </summary>
	[DataClassField("maxGeneralDebris", false)]
	public int maxGeneralDebris = 0;
}
