using System;
using UnityEngine;

/// <summary>
/// 无穷之境玩家人数限制配置
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data006363.json")]
[DataBaseClass(typeof(InfiniteRoadHeroCountDataStore))]
public class InfiniteRoadHeroCountMetadata : BaseMetadata
{
	/// <summary>
	///  秘境英雄数量
	/// </summary>
	[DataClassField("exoticHeroNumber", false)]
	public int exoticHeroNumber = 0;
	/// <summary>
	///  玩家等级
	/// </summary>
	[DataClassField("playerLevel", false)]
	public int playerLevel = 0;
}
