/*
 * Holds one buff effect path row, pairing an effect ID with a descriptive note and a resource path
 * string.
 */
using UnityEngine;

/// <summary>
/// Serializable and the two attributes below link this row to its JSON table and to
/// BuffPathDataStore.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data003939.json")]
[DataBaseClass(typeof(BuffPathDataStore))]
public class BuffPathMetadata : BaseMetadata
{
/// <summary>
/// 特效ID
/// </summary>
[DataClassField("buffPathID", false)]
public int buffPathID;

/// <summary>
/// 特效备注
/// </summary>
[DataClassField("buffDescription", false)]
public string buffDescription;

/// <summary>
/// 特效路径
/// </summary>
[DataClassField("buffPath", false)]
public string buffPath;

}
