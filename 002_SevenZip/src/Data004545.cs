using UnityEngine;
				/// <summary>
				/// One tutorial step. guideStepDialogue lists dialogue IDs in the order they play.
				/// guideStepLocation and guideStepLocation2 are int arrays of coordinates.
				/// pointerType, guideStepReversal and condition are int flags or codes, not bools.
				/// method holds the name of an interface to call, so renaming the target breaks the
				/// lookup by name, and uiParameter is passed to it. guideStepText and
				/// guideStepTextID are the text and the text ID of the same step.
				/// </summary>
				[DataClass("Assets/Package/Editor/JsonFiles/data004545.json")]
				public class Data004545
				{
					/// <summary>
					/// 引导步骤编号
					/// </summary>
					[DataClassField("guideStepID",false)]
					public int guideStepID;
					/// <summary>
					/// 引导步骤名称
					/// </summary>
					[DataClassField("guideStepName",false)]
					public string guideStepName;
					/// <summary>
					/// 启动时播放的对话编号及播放顺序
					/// </summary>
					[DataClassField("guideStepDialogue",false)]
					public int[] guideStepDialogue;
					/// <summary>
					/// 对话界面武将头像
					/// </summary>
					[DataClassField("guideStepPortrait",false)]
					public string guideStepPortrait;
					/// <summary>
					/// 要显示的文本
					/// </summary>
					[DataClassField("guideStepText",false)]
					public string guideStepText;
					/// <summary>
					/// 要显示的文本ID
					/// </summary>
					[DataClassField("guideStepTextID",false)]
					public int guideStepTextID;
					/// <summary>
					/// 指针位置坐标
					/// </summary>
					[DataClassField("guideStepLocation",false)]
					public int[] guideStepLocation;
					/// <summary>
					/// 是否要添加全屏点击触发
					/// </summary>
					[DataClassField("pointerType",false)]
					public int pointerType;
					/// <summary>
					/// 指针描述
					/// </summary>
					[DataClassField("pointerDescription",false)]
					public string pointerDescription;
					/// <summary>
					/// 指针指向的目标来自ID列表
					/// </summary>
					[DataClassField("pointerTargetID",false)]
					public int pointerTargetID;
					/// <summary>
					/// 步骤完成时发放的奖励
					/// </summary>
					[DataClassField("rewardList",false)]
					public string[] rewardList;
					/// <summary>
					/// 绑定参数
					/// </summary>
					[DataClassField("buildID",false)]
					public int buildID;
					/// <summary>
					/// 引导类型
					/// </summary>
					[DataClassField("guideType",false)]
					public int guideType;
					/// <summary>
					/// 引导步骤位置2
					/// </summary>
					[DataClassField("guideStepLocation2",false)]
					public int[] guideStepLocation2;
					/// <summary>
					/// 立绘位置是否翻转
					/// </summary>
					[DataClassField("guideStepReversal",false)]
					public int guideStepReversal;
					/// <summary>
					/// 用于触发的UI数据
					/// </summary>
					[DataClassField("uiData",false)]
					public string uiData;
					/// <summary>
					/// 要调用的接口名称
					/// </summary>
					[DataClassField("method",false)]
					public string method;
					/// <summary>
					/// 要调用的方法参数
					/// </summary>
					[DataClassField("uiParameter",false)]
					public int uiParameter;
					/// <summary>
					/// 判定
					/// </summary>
					[DataClassField("condition",false)]
					public int condition;
				}
