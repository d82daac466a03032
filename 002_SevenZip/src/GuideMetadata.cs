using System;
using UnityEngine;

/// <summary>
/// 引导配置
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data004444.json")]
[DataBaseClass(typeof(GuideDataStore))]
public class GuideMetadata : BaseMetadata
{
	/// <summary>
	/// 引导ID
	/// </summary>
	[DataClassField("guideID", false)]
	public int guideID;
	/// <summary>
	/// 引导名称
	/// </summary>
	[DataClassField("guideName", false)]
	public string guideName;
	/// <summary>
	/// 引导界面
	/// </summary>
	[DataClassField("guideLaunchUI", false)]
	public int guideLaunchUI = 0;
	/// <summary>
	/// 引导条件类型
	/// </summary>
	[DataClassField("guidelaunchConditionType", false)]
	public int guidelaunchConditionType = 0;
	/// <summary>
	/// 引导条件数值
	/// </summary>
	[DataClassField("guidelaunchConditionValue", false)]
	public int guidelaunchConditionValue = 0;
	/// <summary>
	/// 引导步骤
	/// </summary>
	[DataClassField("guideSteps", false)]
	public int[] guideSteps;
	/// <summary>
	/// 关键步骤
	/// </summary>
	[DataClassField("keyStep", false)]
	public int keyStep;
	/// <summary>
	/// 下一个引导ID
	/// </summary>
	[DataClassField("nextGuideID", false)]
	public int nextGuideID;

}
