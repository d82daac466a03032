using System;
using UnityEngine;

/// <summary>
/// 英雄分解配置表
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data002222.json")]
[DataBaseClass(typeof(HeroResolveDataStore))]
public class HeroResolveMetadata : BaseMetadata
{
	/// <summary>
	/// 英雄分解
	/// </summary>
	[DataClassField("ID", false)]
	public int iD;
	/// <summary>
	/// 英雄品质
	/// </summary>
	[DataClassField("heroColour", false)]
	public int heroColour;
	/// <summary>
	/// 英雄星阶
	/// </summary>
	[DataClassField("heroStar", false)]
	public int heroStar;
	/// <summary>
	/// 英雄全能碎片上限
	/// </summary>
	[DataClassField("allPowerDebrisMax", false)]
	public int allPowerDebrisMax = 0;
	/// <summary>
	/// 英雄全能碎片下限
	/// </summary>
	[DataClassField("allPowerDebrisMin", false)]
	public int allPowerDebrisMin = 0;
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
	[DataClassField("allPowerDebris", false)]
	public int allPowerDebris;
	/// <summary>
	/// 分解产出碎片id
	/// </summary>
	[DataClassField("returnItem", false)]
	public int[] returnItem;
}
