using System;
using UnityEngine;
				/// <summary>
				/// One redeem code type. The JSON keys start with capital letters, so each
				/// attribute must keep that casing. Per the existing notes, expireDate is a date
				/// string in the form "yyyy-MM-dd HH:mm:ss", with 0 meaning it never expires.
				/// activeTimes of 0 means unlimited uses, counted per account. platformID limits
				/// which platform the code applies to.
				/// </summary>
				[DataClass("Assets/Package/Editor/JsonFiles/data004242.json")]
				public class Data004242
				{
					/// <summary>
					/// 活动码ID，数字从1开始的首位
					/// </summary>
					[DataClassField("ActiveCodeTypeID",false)]
					public int activeCodeTypeID;
					/// <summary>
					/// 活动码名字
					/// </summary>
					[DataClassField("ActiveCodeName",false)]
					public string activeCodeName;
					/// <summary>
					/// 命名ID
					/// </summary>
					[DataClassField("ActiveCodeNameID",false)]
					public int activeCodeNameID;
					/// <summary>
					/// 详细写明奖励
					/// </summary>
					[DataClassField("ActiveCodeDescription",false)]
					public string activeCodeDescription;
					/// <summary>
					/// 奖励描述ID
					/// </summary>
					[DataClassField("ActiveCodeDescriptionID",false)]
					public int activeCodeDescriptionID;
					/// <summary>
					/// 平台ID
					/// </summary>
					[DataClassField("PlatformID",false)]
					public int platformID;
					/// <summary>
					/// 奖励类型ID列表
					/// </summary>
					[DataClassField("RewardList",false)]
					public string[] rewardList;
					/// <summary>
					/// 兑换有效期限 (用于判断，当数目为0时永久有效,例如;"2014-12-01 11:15:00")
					/// </summary>
					[DataClassField("ExpireDate",false)]
					public string expireDate;
					/// <summary>
					/// 使用次数，数目为0时无限使用.(账号记录次数)
					/// </summary>
					[DataClassField("ActiveTimes",false)]
					public int activeTimes;
				}
