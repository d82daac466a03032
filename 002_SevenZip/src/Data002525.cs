using UnityEngine;
				/// <summary>
				/// One row per VIP level, keyed by vipLevel. Most fields are per-day counts or caps
				/// for that level, and this class does not check their range. oneDayItem and
				/// oneDayItemNumber are parallel arrays matched by index, so both must have the
				/// same length. descriptionID points to display text, and its note says the
				/// configured text uses "|" separators. The JSON key "buyEnargyNumber" is spelled
				/// as it stands, and the field must keep reading that exact key. The JSON key
				/// buyChallengeNumber holds a reset count here, and the same key name in another
				/// table holds a purchase index.
				/// </summary>
				[DataClass("Assets/Package/Editor/JsonFiles/data002525.json")]
				public class Data002525
				{
					/// <summary>
					/// VIP等级
					/// </summary>
					[DataClassField("vipLevel",false)]
					public int vipLevel;
					/// <summary>
					/// VIP经验
					/// </summary>
					[DataClassField("vipEXP",false)]
					public int vipEXP;
					/// <summary>
					/// VIP金币购买体力次数
					/// </summary>
					[DataClassField("buyEnargyNumber",false)]
					public int buyEnargyNumber;
					/// <summary>
					/// VIP重置普通挑战次数
					/// </summary>
					[DataClassField("resetNormalNumber",false)]
					public int resetNormalNumber;
					/// <summary>
					/// VIP重置精英挑战次数
					/// </summary>
					[DataClassField("resetEliteNumber",false)]
					public int resetEliteNumber;
					/// <summary>
					/// VIP重置资源挑战次数
					/// </summary>
					[DataClassField("resetResourceNumber",false)]
					public int resetResourceNumber;
					/// <summary>
					/// VIP重置装备次数
					/// </summary>
					[DataClassField("resetEquipNumber",false)]
					public int resetEquipNumber;
					/// <summary>
					/// VIP远征次数限制
					/// </summary>
					[DataClassField("expeditionNumber",false)]
					public int expeditionNumber;
					/// <summary>
					/// VIP可捐赠金币次数
					/// </summary>
					[DataClassField("goldPoint",false)]
					public int goldPoint;
					/// <summary>
					/// VIP每天礼包
					/// </summary>
					[DataClassField("oneDayItem",false)]
					public int[] oneDayItem;
					/// <summary>
					/// VIP每天礼包数量
					/// </summary>
					[DataClassField("oneDayItemNumber",false)]
					public int[] oneDayItemNumber;
					/// <summary>
					/// VIP简介
					/// </summary>
					[DataClassField("vipDescription",false)]
					public string vipDescription;
					/// <summary>
					/// 对应位置显示当前奖励(配置格式增加“|”，详见策划配置文档)
					/// </summary>
					[DataClassField("descriptionID",false)]
					public int descriptionID;
					/// <summary>
					/// VIP重置踢馆挑战次数
					/// </summary>
					[DataClassField("buyChallengeNumber",false)]
					public int buyChallengeNumber;
					/// <summary>
					/// 每日可用的参加异界战场次数
					/// </summary>
					[DataClassField("exoticBattlefieldNumber",false)]
					public int exoticBattlefieldNumber;
					/// <summary>
					/// 每日免费扫荡次数
					/// </summary>
					[DataClassField("freeSweepCount",false)]
					public int freeSweepCount;
					/// <summary>
					/// VIP玩家主动赠送体力次数上限
					/// </summary>
					[DataClassField("sendEnergyLimit",false)]
					public int sendEnergyLimit;
					/// <summary>
					/// VIP玩家主动赠送物品次数上限
					/// </summary>
					[DataClassField("sendItemLimit",false)]
					public int sendItemLimit;
					/// <summary>
					/// VIP玩家体力上限
					/// </summary>
					[DataClassField("energyLimit",false)]
					public int energyLimit;
					/// <summary>
					/// VIP玩家捐赠金币上限
					/// </summary>
					[DataClassField("goldDonateLimit",false)]
					public int goldDonateLimit;
				}
