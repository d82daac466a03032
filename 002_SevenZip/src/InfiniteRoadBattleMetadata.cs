using System;
using UnityEngine;

/// <summary>
/// 无穷之境玩家战斗阵容配置
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data005555.json")]
[DataBaseClass(typeof(InfiniteRoadBattleDataStore))]
public class InfiniteRoadBattleMetadata : BaseMetadata
{
	/// <summary>
	///  秘境ID
	/// </summary>
	[DataClassField("exoticID", false)]
	public int exoticID;
	/// <summary>
	///  秘境难度
	/// </summary>
	[DataClassField("exoticDifficulty", false)]
	public int exoticDifficulty = 0;
	/// <summary>
	///  秘境介绍
	/// </summary>
	[DataClassField("exoticDescription", false)]
	public string exoticDescription;
	/// <summary>
	///  秘境介绍国际化
	/// </summary>
	[DataClassField("exoticDescriptionID", false)]
	public int exoticDescriptionID = 0;
	/// <summary>
	///  对应无限波数
	/// </summary>
	[DataClassField("strikeNumber", false)]
	public int strikeNumber = 0;
	/// <summary>
	///  关卡通关奖励
	/// </summary>
	[DataClassField("passBonusList", false)]
	public string[] passBonusList;
	/// <summary>
	///  场景ID
	/// </summary>
	[DataClassField("sceneID", false)]
	public int sceneID=0;
	/// <summary>
	///  开启等级
	/// </summary>
	[DataClassField("openLevel", false)]
	public int openLevel = 0;
	/// <summary>
	///  消耗数量
	/// </summary>
	[DataClassField("itemCostAmount", false)]
	public int itemCostAmount = 0;
}
