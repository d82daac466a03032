/// 
/// 商品信息
/// 

using SimpleJSON;
public class GoodsData
{
	public int goodId; //物品id
	public int isBuy; //0是可以购买,1是已购买,2是可以购买但神秘商店不能购买(禁用状态)

	public GoodsData ()
	{

	}

	/// <summary>
	/// Copies goodsId and isBuy from one goods entry; ShopData calls this once for each element of
	/// goodsDataList.
	/// </summary>
	public static GoodsData ParseGoodsData(JSONNode tJsonNode)
	{
		GoodsData goodsData = new GoodsData ();

		goodsData.goodId = (int)tJsonNode ["goodsId"];
		goodsData.isBuy = (int)tJsonNode ["isBuy"];

		return goodsData;
	}
}
