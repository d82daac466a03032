using System;
using UnityEngine;

/// <summary>
/// 英雄化身表
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data005151.json")]
[DataBaseClass(typeof(HeroAvatarDataStore))]
public class HeroAvatarMetadata : BaseMetadata
{
	/// <summary>
	/// 化身ID
	/// </summary>
	[DataClassField("avatarID", false)]
	public int avatarID;
	/// <summary>
	/// 英雄ID
	/// </summary>
	[DataClassField("heroID", false)]
	public int heroID = 0;
	/// <summary>
	/// 英雄名称
	/// </summary>
	[DataClassField("heroName", false)]
	public string heroName;
	/// <summary>
	/// 化身名称
	/// </summary>
	[DataClassField("avatarName", false)]
	public string avatarName;
	/// <summary>
	/// 化身名称国际化
	/// </summary>
	[DataClassField("avatarNameID", false)]
	public int avatarNameID = 0;
	/// <summary>
	/// 模型头像
	/// </summary>
	[DataClassField("heroIcon", false)]
	public string heroIcon;
	/// <summary>
	/// 模型ID
	/// </summary>
	[DataClassField("heroModelID", false)]
	public int heroModelID = 0;
	/// <summary>
	/// 切换目标需要消耗的资源
	/// </summary>
	[DataClassField("changeCost", false)]
	public string[] changeCost;
	/// <summary>
	/// 解锁条件ID
	/// </summary>
	[DataClassField("unlockConditionList", false)]
	public int[] unlockConditionList;
	/// <summary>
	/// 解锁技能ID，第一个意味着是替换掉原本的技能1的内容
	/// </summary>
	[DataClassField("additionSkillList", false)]
	public int[] additionSkillList;
	/// <summary>
	/// 按钮名
	/// </summary>
	[DataClassField("buttonName", false)]
	public string buttonName;
	/// <summary>
	/// 英雄替代技能
	/// </summary>
	[DataClassField("altSkillList", false)]
	public int[] altSkillList;
	/// <summary>
	/// 技能是否为替换1 0位替换 1位附加
	/// </summary>
	[DataClassField("iconType", false)]
	public int iconType = 0;
	/// <summary>
	/// 化身技能图标
	/// </summary>
	[DataClassField("avatarSkillIcon", false)]
	public string avatarSkillIcon;
	/// <summary>
	/// 化身技能名称
	/// </summary>
	[DataClassField("avatarSkillName", false)]
	public string avatarSkillName;
	/// <summary>
	/// 化身技能描述
	/// </summary>
	[DataClassField("avatarSkillDescription", false)]
	public string avatarSkillDescription;
	/// <summary>
	/// 化身技能名称国际化ID
	/// </summary>
	[DataClassField("avatarSkillNameID", false)]
	public int avatarSkillNameID = 0;
	/// <summary>
	/// 化身技能描述国际化ID
	/// </summary>
	[DataClassField("avatarSkillDescriptionID", false)]
	public int avatarSkillDescriptionID = 0;
	/// <summary>
	/// 按钮名称国际化ID
	/// </summary>
	[DataClassField("buttonNameID", false)]
	public int buttonNameID = 0;
	/// <summary>
	/// 英雄背景样式
	/// </summary>
	[DataClassField("heroBGType", false)]
	public int heroBGType = 0;
	/// <summary>
	/// 英雄背景图
	/// </summary>
	[DataClassField("heroBGpicture", false)]
	public string heroBGpicture;
}
