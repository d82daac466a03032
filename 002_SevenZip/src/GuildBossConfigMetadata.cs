using System;
using UnityEngine;

/// <summary>
/// 公会Boss配置表
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data009898.json")]
[DataBaseClass(typeof(GuildBossConfigDataStore))]
public class GuildBossConfigMetadata : BaseMetadata
{
	/// <summary>
	/// ID
	/// </summary>
	[DataClassField("ID", false)]
	public int iD;
	/// <summary>
	/// 公会等级
	/// </summary>
	[DataClassField("guildLevel", false)]
	public int guildLevel = 0;
	/// <summary>
	/// BOSS池子持有数量
	/// </summary>
	[DataClassField("bossHoldNumber", false)]
	public int bossHoldNumber = 0;
	/// <summary>
	/// BOSS刷新时间
	/// </summary>
	[DataClassField("bossRefreshTime", false)]
	public int[] bossRefreshTime;
	/// <summary>
	/// BOSS池子表
	/// </summary>
	[DataClassField("bossList", false)]
	public int[] bossList;
	/// <summary>
	/// 刷新消耗金币
	/// </summary>
	[DataClassField("bossRefreshCostGold", false)]
	public int bossRefreshCostGold = 0;
}
