using System;
using UnityEngine;

/// <summary>
/// 引导步骤配置
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data004545.json")]
[DataBaseClass(typeof(GuideStepDataStore))]
public class GuideStepMetadata : BaseMetadata
{
	/// <summary>
	/// 引导步骤ID
	/// </summary>
	[DataClassField("guideStepID", false)]
	public int guideStepID;
	/// <summary>
	/// 引导步骤名称
	/// </summary>
	[DataClassField("guideStepName", false)]
	public string guideStepName;
	/// <summary>
	/// 引导步骤对话ID
	/// </summary>
	[DataClassField("guideStepDialogue", false)]
	public int[] guideStepDialogue;
	/// <summary>
	/// 引导步骤说话人头像资源
	/// </summary>
	[DataClassField("guideStepPortrait", false)]
	public string guideStepPortrait;
	/// <summary>
	/// 引导步骤对话内容
	/// </summary>
	[DataClassField("guideStepText", false)]
	public string guideStepText;
	/// <summary>
	/// 引导步骤对话内容ID
	/// </summary>
	[DataClassField("guideStepTextID", false)]
	public int guideStepTextID = 0;
	/// <summary>
	/// Step location read from the "guideStepLocation" key of the guide-step JSON file. The
	/// attribute string, not the field name, is what binds the column, so renaming the field keeps
	/// the data but editing the string breaks the binding. The array's length and element meaning
	/// come from the table rather than this class. guideStepLocation2 is a separate column, and
	/// guideType and guideStepReversal sit beside both position arrays.
	/// </summary>
	[DataClassField("guideStepLocation", false)]
	public int[] guideStepLocation;
	/// <summary>
	/// UI引导指示类型
	/// </summary>
	[DataClassField("pointerType", false)]
	public int pointerType = 0;
	/// <summary>
	/// 箭头指向描述
	/// </summary>
	[DataClassField("pointerDescription", false)]
	public string pointerDescription;
	/// <summary>
	/// 箭头指向目标编号
	/// </summary>
	[DataClassField("pointerTargetID", false)]
	public int pointerTargetID;
	/// <summary>
	/// 完成奖励
	/// </summary>
	[DataClassField("rewardList", false)]
	public string[] rewardList;
	/// <summary>
	/// 建筑使用类型,具体看建筑表
	/// </summary>
	[DataClassField("buildID", false)]
	public int buildID = 0;
	/// <summary>
	/// 引导样式
	/// </summary>
	[DataClassField("guideType", false)]
	public int guideType = 0;
	/// <summary>
	/// 引导位置
	/// </summary>
	[DataClassField("guideStepLocation2", false)]
	public int[] guideStepLocation2;
	/// <summary>
	/// 反转
	/// </summary>
	[DataClassField("guideStepReversal", false)]
	public int guideStepReversal;
	/// <summary>
	/// UI触发
	/// </summary>
	[DataClassField("uiData", false)]
	public string uiData;
	/// <summary>
	/// 方法触发
	/// </summary>
	[DataClassField("method", false)]
	public string method;
	/// <summary>
	/// 方法触发参数，笼子组
	/// </summary>
	[DataClassField("uiParameter", false)]
	public int uiParameter;
	/// <summary>
	/// 步骤开启条件
	/// </summary>
	[DataClassField("condition", false)]
	public int condition;
}
