using System;
using UnityEngine;

/// <summary>
/// Hero模型路径表
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data003636.json")]
[DataBaseClass(typeof(HeroPathDataStore))]
public class HeroPathMetadata : BaseMetadata
{
	/// <summary>
	/// 模型ID
	/// </summary>
	[DataClassField("modelID", false)]
	public int modelID;
	/// <summary>
	/// 模型描述
	/// </summary>
	[DataClassField("modelDescription", false)]
	public string modelDescription;
	/// <summary>
	/// 模型路径
	/// </summary>
	[DataClassField("modelPath", false)]
	public string modelPath;
}
