using UnityEngine;
				/// <summary>
				/// One row per month difference. rewardList holds string entries whose format is
				/// read elsewhere. maxDays caps how many days the accumulated reward can be
				/// claimed.
				/// </summary>
				[DataClass("Assets/Package/Editor/JsonFiles/data004141.json")]
				public class Data004141
				{
					/// <summary>
					/// 月份差
					/// </summary>
					[DataClassField("monthDiff",false)]
					public int monthDiff;
					/// <summary>
					/// 累计奖励
					/// </summary>
					[DataClassField("rewardList",false)]
					public string[] rewardList;
					/// <summary>
					/// 领取上限
					/// </summary>
					[DataClassField("maxDays",false)]
					public int maxDays;
				}
