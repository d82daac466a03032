using System;
using UnityEngine;

/// <summary>
/// 充值活动礼包表
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data007777.json")]
[DataBaseClass(typeof(RechargeActivitiesItemDataStore))]
public class RechargeActivitiesItemMetadata : BaseMetadata
{
	/// <summary>
	/// 礼包编号
	/// </summary>
	[DataClassField("giftId", false)]
	public int giftId;
	/// <summary>
	/// 礼包名称
	/// </summary>
	[DataClassField("giftName", false)]
	public string giftName;
	/// <summary>
	/// 礼包类型
	/// </summary>
	[DataClassField("giftType", false)]
	public int giftType = 0;
	/// <summary>
	/// 解锁条件
	/// </summary>
	[DataClassField("giftRequire", false)]
	public int giftRequire = 0;
	/// <summary>
	/// 解锁条件描述
	/// </summary>
	[DataClassField("requireDiscription", false)]
	public string requireDiscription;
	/// <summary>
	/// 属性ID
	/// </summary>
	[DataClassField("requireAttribute", false)]
	public int requireAttribute = 0;
	/// <summary>
	/// 属性说明
	/// </summary>
	[DataClassField("attributeDiscription", false)]
	public string attributeDiscription;
	/// <summary>
	/// 奖励道具
	/// </summary>
	[DataClassField("giftContent", false)]
	public string[] giftContent;
	/// <summary>
	/// 奖励数量
	/// </summary>
	[DataClassField("giftNumber", false)]
	public int giftNumber = 0;
	/// <summary>
	/// 客户端礼包
	/// </summary>
	[DataClassField("giftContentClient", false)]
	public string[] giftContentClient;
	/// <summary>
	/// 购买价格
	/// </summary>
	[DataClassField("purchaseCost", false)]
	public string purchaseCost;
	/// <summary>
	/// 礼包名称国际化
	/// </summary>
	[DataClassField("giftNameID", false)]
	public int giftNameID = 0;
	/// <summary>
	/// 属性说明国际化
	/// </summary>
	[DataClassField("attributeDiscriptionID", false)]
	public int attributeDiscriptionID = 0;
}
