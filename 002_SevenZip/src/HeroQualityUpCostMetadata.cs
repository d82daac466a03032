using System;
using UnityEngine;

/// <summary>
/// 英雄升品重生消耗
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data002020.json")]
[DataBaseClass(typeof(HeroQualityUpCostDataStore))]
public class HeroQualityUpCostMetadata : BaseMetadata
{
	/// <summary>
	/// 目标品质
	/// </summary>
	[DataClassField("heroQuality", false)]
	public int heroQuality;
	/// <summary>
	/// 金币消耗
	/// </summary>
	[DataClassField("goldCost", false)]
	public int goldCost = 0;
	/// <summary>
	/// 返还道具
	/// </summary>
	[DataClassField("returnItem", false)]
	public int[] returnItem;
	/// <summary>
	/// 返还道具数量
	/// </summary>
	[DataClassField("returnNumber", false)]
	public int[] returnNumber;
	/// <summary>
	///  最大生命提高
	/// </summary>
	[DataClassField("maxLifeUp", false)]
	public int maxLifeUp = 0;
	/// <summary>
	/// 攻击力提高
	/// </summary>
	[DataClassField("attackUp", false)]
	public int attackUp = 0;
	/// <summary>
	/// 魔法强度提高
	/// </summary>
	[DataClassField("magicPowerUp", false)]
	public int magicPowerUp = 0;
	/// <summary>
	/// 物理防御提高
	/// </summary>
	[DataClassField("physicalArmorUp", false)]
	public int physicalArmorUp = 0;
}
