using System;
using UnityEngine;

/// <summary>
/// 领主等级经验表
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data002323.json")]
[DataBaseClass(typeof(PlayerExpDataStore))]
public class PlayerExpMetadata : BaseMetadata
{
	/// <summary>
	///  领主等级
	/// </summary>
	[DataClassField("playerLevel", false)]
	public int playerLevel;
	/// <summary>
	///  升级所需经验
	/// </summary>
	[DataClassField("levelEXP", false)]
	public int levelEXP = 0;
	/// <summary>
	///  等级提升奖励
	/// </summary>
	[DataClassField("upReward", false)]
	public int[] upReward;
	/// <summary>
	///  提升奖励数量
	/// </summary>
	[DataClassField("upRewardNumber", false)]
	public int[] upRewardNumber;
	/// <summary>
	///  开启新手故事
	/// </summary>
	[DataClassField("openNewbieID", false)]
	public int openNewbieID = 0;
	/// <summary>
	///  开启功能
	/// </summary>
	[DataClassField("openFunction", false)]
	public string openFunction;
	/// <summary>
	///  好友最大数量
	/// </summary>
	[DataClassField("friendNumber", false)]
	public int friendNumber = 0;
	/// <summary>
	///  对好友进行挑战次数上限
	/// </summary>
	[DataClassField("fightFriendPoint", false)]
	public int fightFriendPoint = 0;
	/// <summary>
	///  开启功能ID
	/// </summary>
	[DataClassField("openFunctionID", false)]
	public int openFunctionID = 0;
}
