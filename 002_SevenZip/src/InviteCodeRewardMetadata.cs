using System;
using UnityEngine;

/// <summary>
/// 运营邀请码活动表
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data009191.json")]
[DataBaseClass(typeof(InviteCodeRewardDataStore))]
public class InviteCodeRewardMetadata : BaseMetadata
{
	/// <summary>
	/// 邀请码ID
	/// </summary>
	[DataClassField("InvitationCodeID", false)]
	public int invitationCodeID;
	/// <summary>
	/// 备注
	/// </summary>
	[DataClassField("InvitationRemark", false)]
	public string invitationRemark;
	/// <summary>
	/// 兑换礼包编号
	/// </summary>
	[DataClassField("InvitationCodeReward", false)]
	public string[] invitationCodeReward;
	/// <summary>
	/// 平台编号
	/// </summary>
	[DataClassField("PlatformID", false)]
	public int platformID = 0;
	/// <summary>
	/// 服务器编号
	/// </summary>
	[DataClassField("GameServeID", false)]
	public int gameServeID = 0;
	/// <summary>
	/// 失效时间
	/// </summary>
	[DataClassField("ExpireDate", false)]
	public string expireDate;
}
