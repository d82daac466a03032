using System;
using UnityEngine;

/// <summary>
/// 道具表
/// </summary>
[Serializable]
[DataClass("Assets/Database/JsonFiles/data000707.json")]
[DataBaseClass(typeof(ItemDataStore))]
public class ItemMetadata : BaseMetadata
{
	/// <summary>
	/// 道具表键值
	/// </summary>
	[DataClassField("ID", false)]
	public int iD;
	/// <summary>
	/// 道具ID
	/// </summary>
	[DataClassField("itemID", false)]
	public int itemID;
	/// <summary>
	/// 道具名字
	/// </summary>
	[DataClassField("itemName", false)]
	public string itemName;
	/// <summary>
	/// 道具名字国际化
	/// </summary>
	[DataClassField("itemNameID", false)]
	public int itemNameID;
	/// <summary>
	/// 道具描述
	/// </summary>
	[DataClassField("itemDescription", false)]
	public string itemDescription;
	/// <summary>
	/// 道具描述国际化
	/// </summary>
	[DataClassField("itemDescriptionID", false)]
	public int itemDescriptionID;
	/// <summary>
	/// 道具类型
	/// </summary>
	[DataClassField("type", false)]
	public int type = 0;
	/// <summary>
	/// 道具颜色
	/// </summary>
	[DataClassField("colour", false)]
	public int colour = 0;
	/// <summary>
	/// 道具等级
	/// </summary>
	[DataClassField("level", false)]
	public int level = 0;
	/// <summary>
	/// 前端操作
	/// </summary>
	[DataClassField("clickFunction", false)]
	public int clickFunction = 0;
	/// <summary>
	/// 可以合成装备
	/// </summary>
	[DataClassField("compoundEquip", false)]
	public int[] compoundEquip;
	/// <summary>
	/// 使用英雄表
	/// </summary>
	[DataClassField("useHero", false)]
	public int[] useHero;
	/// <summary>
	/// 使用英雄品质
	/// </summary>
	[DataClassField("useHeroQuality", false)]
	public int[] useHeroQuality;
	/// <summary>
	/// 道具获得途径
	/// </summary>
	[DataClassField("acquireWayID", false)]
	public int[] acquireWayID;
		/// <summary>
	/// 道具附魔者属性ID
	/// </summary>
	[DataClassField("upAttributeID", false)]
	public int[] upAttributeID;
	/// <summary>
	/// 道具附魔者属性增加数额
	/// </summary>
	[DataClassField("upAttributeNumber", false)]
	public int[] upAttributeNumber;
	/// <summary>
	/// 附魔者经验
	/// </summary>
	[DataClassField("sagecraftEXP", false)]
	public int sagecraftEXP = 0;
	/// <summary>
	/// 道具使用需要消耗资源
	/// </summary>
	[DataClassField("useResourceType", false)]
	public int useResourceType = 0;
	/// <summary>
	/// 使用选择礼包数量
	/// </summary>
	[DataClassField("useResourceNumberf", false)]
	public int useResourceNumberf = 0;
	/// <summary>
	/// 出售价格
	/// </summary>
	[DataClassField("price", false)]
	public int price = 0;
	/// <summary>
	/// 堆叠上限
	/// </summary>
	[DataClassField("pileLimit", false)]
	public int pileLimit = 0;
	/// <summary>
	/// 合成耗时
	/// </summary>
	[DataClassField("time", false)]
	public int time = 0;
	/// <summary>
	/// 是否能合成
	/// </summary>
	[DataClassField("idCompound", false)]
	public int idCompound = 0;
	/// <summary>
	/// 消耗材料ID
	/// </summary>
	[DataClassField("compoundIDs", false)]
	public int[] compoundIDs;
	/// <summary>
	/// 消耗材料数量
	/// </summary>
	[DataClassField("compoundNumber", false)]
	public int[] compoundNumber;
	/// <summary>
	/// 需要金币
	/// </summary>
	[DataClassField("compoundCostGold", false)]
	public int compoundCostGold = 0;
	/// <summary>
	/// 道具图片
	/// </summary>
	[DataClassField("itemIcon", false)]
	public string itemIcon;
}
