using System;
using UnityEngine;

/// <summary>
/// 场景路径表
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data005050.json")]
[DataBaseClass(typeof(MapPathDataStore))]
public class MapPathMetadata : BaseMetadata
{
	/// <summary>
	/// 场景路径ID
	/// </summary>
	[DataClassField("scenePathID", false)]
	public int scenePathID;
	/// <summary>
	/// 场景描述
	/// </summary>
	[DataClassField("sceneDescription", false)]
	public string sceneDescription;
	/// <summary>
	/// 场景路径
	/// </summary>
	[DataClassField("scenePath", false)]
	public string scenePath;
}
