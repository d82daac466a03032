using UnityEngine;

/// <summary>
/// Rows load from the JSON file in DataClass into GoodsDataStore. moneyType and moneyNumber are
/// separate arrays, and nothing here makes them line up one to one.
/// </summary>
[System.Serializable]
[DataClass("Assets/Database/JsonFiles/data000909.json")]
[DataBaseClass(typeof(GoodsDataStore))]
public class GoodsMetadata : BaseMetadata
{
/// <summary>
/// 商品编号
/// </summary>
[DataClassField("goodsID", false)]
public int goodsID;

/// <summary>
/// 商品说明
/// </summary>
[DataClassField("goodsDescription", false)]
public string goodsDescription;

/// <summary>
/// 道具编号
/// </summary>
[DataClassField("itemID", false)]
public int itemID;

/// <summary>
/// 商品堆叠数量
/// </summary>
[DataClassField("pileNumber", false)]
public int pileNumber;

/// <summary>
/// 购买商品货币类型
/// </summary>
[DataClassField("moneyType", false)]
public int[] moneyType;

/// <summary>
/// 商品花费
/// </summary>
[DataClassField("moneyNumber", false)]
public int[] moneyNumber;

/// <summary>
/// 商品说明IDgoodsDescriptionID
/// </summary>
[DataClassField("goodsDescriptionID", false)]
public int goodsDescriptionID;

}
