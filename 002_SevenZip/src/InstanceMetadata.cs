using System;
using UnityEngine;

/// <summary>
/// 场景本种类型表
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data004040.json")]
[DataBaseClass(typeof(InstanceDataStore))]
public class InstanceMetadata : BaseMetadata
{
	/// <summary>
	/// 本ID
	/// </summary>
	[DataClassField("raidID", false)]
	public int raidID;
	/// <summary>
	/// 类型
	/// </summary>
	[DataClassField("raidTypeID", false)]
	public int raidTypeID = 0;
	/// <summary>
	/// 本种类型名称
	/// </summary>
	[DataClassField("raidName", false)]
	public string raidName;
	/// <summary>
	/// 本种类型名称国际化id
	/// </summary>
	[DataClassField("raidNameID", false)]
	public int raidNameID = 0;
	/// <summary>
	/// 关卡底板
	/// </summary>
	[DataClassField("raidBackground", false)]
	public string raidBackground;
	/// <summary>
	/// 本次关卡图标统一
	/// </summary>
	[DataClassField("raidIconIDs", false)]
	public int[] raidIconIDs;
	/// <summary>
	/// 本的多个模式X难度统一
	/// </summary>
	[DataClassField("modeXIDs", false)]
	public int[] modeXIDs;
	/// <summary>
	/// 本的多个模式Y难度统一
	/// </summary>
	[DataClassField("modeYIDs", false)]
	public int[] modeYIDs;
	/// <summary>
	/// 环境vs Bossvs碎片，IDCSV
	/// </summary>
	[DataClassField("mapIDs", false)]
	public int[] mapIDs;
}
