using System;
using UnityEngine;

/// <summary>
/// 随机名表
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data004646.json")]
[DataBaseClass(typeof(RandomNameDataStore))]
public class RandomNameMetadata : BaseMetadata
{
	/// <summary>
	/// 随机名ID
	/// </summary>
	[DataClassField("nameID", false)]
	public int nameID;
	/// <summary>
	/// 排序标志
	/// </summary>
	[DataClassField("nameOrder", false)]
	public int nameOrder;
	/// <summary>
	/// 随机名描述
	/// </summary>
	[DataClassField("nameDescribe", false)]
	public string nameDescribe;
	/// <summary>
	/// 随机名描述国际化ID
	/// </summary>
	[DataClassField("nameDescribeID", false)]
	public int nameDescribeID = 0;
}
