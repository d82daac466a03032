using UnityEngine;
				/// <summary>
				/// One task definition. taskNameID and taskDescriptionID are the text IDs that go
				/// with the plain text fields. conditionList and rewardList are string arrays whose
				/// entry format is read elsewhere. noOpenWhetherRecord and noOpenWhetherShow are
				/// the only bool fields, and they decide whether a task counts progress or appears
				/// while its feature is still locked. preTaskID and openingTaskIDList link tasks
				/// into chains, so both sides must name real taskID values, or a chain will stop.
				/// dailyTaskOpenHour and dailyTaskCloseHour are whole hours. The fields starting
				/// with claim set conditions for collecting the reward, while minPlayerLevel,
				/// needMonthCard and needVIPLevel set conditions for unlocking the task.
				/// claimRequirementTip and claimRequirementTipID are the text and text ID of the
				/// claim hint. shortcutSystemID names the system the task shortcut opens.
				/// </summary>
				[DataClass("Assets/Package/Editor/JsonFiles/data003535.json")]
				public class Data003535
				{
					/// <summary>
					/// 任务ID
					/// </summary>
					[DataClassField("taskID",false)]
					public int taskID;
					/// <summary>
					/// 任务名称
					/// </summary>
					[DataClassField("taskName",false)]
					public string taskName;
					/// <summary>
					/// 任务名称
					/// </summary>
					[DataClassField("taskNameID",false)]
					public int taskNameID;
					/// <summary>
					/// 任务描述
					/// </summary>
					[DataClassField("taskDescription",false)]
					public string taskDescription;
					/// <summary>
					/// 任务描述ID
					/// </summary>
					[DataClassField("taskDescriptionID",false)]
					public int taskDescriptionID;
					/// <summary>
					/// 任务图标
					/// </summary>
					[DataClassField("taskIcon",false)]
					public string taskIcon;
					/// <summary>
					/// 任务类型
					/// </summary>
					[DataClassField("taskType",false)]
					public int taskType;
					/// <summary>
					/// 事件类型
					/// </summary>
					[DataClassField("eventType",false)]
					public int eventType;
					/// <summary>
					/// 达成条件
					/// </summary>
					[DataClassField("conditionList",false)]
					public string[] conditionList;
					/// <summary>
					/// 需要达成次数
					/// </summary>
					[DataClassField("taskCount",false)]
					public int taskCount;
					/// <summary>
					/// 功能未开启时是否记录已完成
					/// </summary>
					[DataClassField("noOpenWhetherRecord",false)]
					public bool noOpenWhetherRecord;
					/// <summary>
					/// 功能未开启时是否显示任务
					/// </summary>
					[DataClassField("noOpenWhetherShow",false)]
					public bool noOpenWhetherShow;
					/// <summary>
					/// 开启任务需要的玩家等级
					/// </summary>
					[DataClassField("minPlayerLevel",false)]
					public int minPlayerLevel;
					/// <summary>
					/// 开启需要月卡
					/// </summary>
					[DataClassField("needMonthCard",false)]
					public int needMonthCard;
					/// <summary>
					/// 开启需要VIP等级
					/// </summary>
					[DataClassField("needVIPLevel",false)]
					public int needVIPLevel;
					/// <summary>
					/// 日常任务开启时间
					/// </summary>
					[DataClassField("dailyTaskOpenHour",false)]
					public int dailyTaskOpenHour;
					/// <summary>
					/// 日常任务关闭时间
					/// </summary>
					[DataClassField("dailyTaskCloseHour",false)]
					public int dailyTaskCloseHour;
					/// <summary>
					/// 任务完成奖励
					/// </summary>
					[DataClassField("rewardList",false)]
					public string[] rewardList;
					/// <summary>
					/// 前置任务ID
					/// </summary>
					[DataClassField("preTaskID",false)]
					public int preTaskID;
					/// <summary>
					/// 本任务完成后开启的任务ID
					/// </summary>
					[DataClassField("openingTaskIDList",false)]
					public int[] openingTaskIDList;
					/// <summary>
					/// 开启需要指定月卡
					/// </summary>
					[DataClassField("claimMonthCardOnly",false)]
					public int claimMonthCardOnly;
					/// <summary>
					/// 需要的VIP等级
					/// </summary>
					[DataClassField("claimNeedVIPLevel",false)]
					public int claimNeedVIPLevel;
					/// <summary>
					/// 领取奖励需求提示
					/// </summary>
					[DataClassField("claimRequirementTip",false)]
					public string claimRequirementTip;
					/// <summary>
					/// 领取奖励需求提示ID
					/// </summary>
					[DataClassField("claimRequirementTipID",false)]
					public int claimRequirementTipID;
					/// <summary>
					/// 任务快捷入口系统ID
					/// </summary>
					[DataClassField("shortcutSystemID",false)]
					public int shortcutSystemID;
				}
