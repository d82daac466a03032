using UnityEngine;

/// <summary>
/// Rows load from the JSON file in DataClass into ConversionDataStore. Several rows can share a
/// dialogueID, since nothing here makes that key unique. content and contentID are loaded
/// separately.
/// </summary>
[System.Serializable]
[DataBaseClass(typeof(ConversionDataStore))]
[DataClass("Assets/Database/JsonFiles/data001616.json")]
public class ConversionMetadata : BaseMetadata
{
 /// <summary>
 /// 对话ID
 /// </summary>
[DataClassField("dialogueID", false)]
public int dialogueID;

 /// <summary>
 /// 角色ID
 /// </summary>
[DataClassField("roleID", false)]
public int roleID;

 /// <summary>
 /// 内容索引ID
 /// </summary>
[DataClassField("contentID", false)]
public int contentID;

 /// <summary>
 /// 内容
 /// </summary>
[DataClassField("content", false)]
public string content;

 /// <summary>
 /// 头像方向
 /// </summary>
[DataClassField("portraitSide", false)]
public int portraitSide;

}
