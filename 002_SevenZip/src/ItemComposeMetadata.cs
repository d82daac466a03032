using System;
using UnityEngine;

/// <summary>
/// 任务材料合成表
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data005454.json")]
[DataBaseClass(typeof(ItemComposeDataStore))]
public class ItemComposeMetadata : BaseMetadata
{
	/// <summary>
	///  ID
	/// </summary>
	[DataClassField("ID", false)]
	public int iD;
	/// <summary>
	///  对应任务编号
	/// </summary>
	[DataClassField("RopsSynthesisID", false)]
	public int ropsSynthesisID;
	/// <summary>
	///  道具名字
	/// </summary>
	[DataClassField("itemName", false)]
	public string itemName;
	/// <summary>
	///  对应道具ID
	/// </summary>
	[DataClassField("itemID", false)]
	public int itemID = 0;
	/// <summary>
	///  道具名字国际化
	/// </summary>
	[DataClassField("itemNameID", false)]
	public int itemNameID = 0;
	/// <summary>
	/// 道具类型
	/// </summary>
	[DataClassField("type", false)]
	public int type = 0;
	/// <summary>
	///  消耗材料ID
	/// </summary>
	[DataClassField("compoundIDs", false)]
	public int[] compoundIDs;
	/// <summary>
	///  消耗材料数量
	/// </summary>
	[DataClassField("compoundNumber", false)]
	public int[] compoundNumber;
	/// <summary>
	///  道具描述
	/// </summary>
	[DataClassField("itemDescription", false)]
	public string itemDescription;
	/// <summary>
	///  道具描述国际化
	/// </summary>
	[DataClassField("itemDescriptionID", false)]
	public int itemDescriptionID = 0;
	/// <summary>
	/// 道具等级
	/// </summary>
	[DataClassField("level", false)]
	public int level = 0;
	/// <summary>
	///  合成耗时
	/// </summary>
	[DataClassField("time", false)]
	public int time = 0;
	/// <summary>
	///  需要金币
	/// </summary>
	[DataClassField("compoundCostGold", false)]
	public int compoundCostGold = 0;
}
