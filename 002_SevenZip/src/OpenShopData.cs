/*
 * Opens a shop by sending its type as an integer with code 3009 and wraps the returned shop in an
 * OpenShopData. The sale callbacks and UpdateGoodsDataList then edit, in place, the goods list of
 * the instance that DataManager returns.
 */
using System.Collections.Generic;
using SimpleJSON;

/// 
/// 打开商店的返回包

public class OpenShopData : BaseData
{
	public ShopData shopData;

	public OpenShopData()
	{

	}
	/// <summary>
	/// 发送想服务器请求打开商店的协议
	/// </summary>
	public static void requestOpenShop(ShopType shopType)
	{
		JSONClass tJson = new JSONClass ();
		tJson ["shopId"] = (int)shopType;
		Singleton<NetworkManager>.Instance.sendData (3009, tJson);
	}

	public static OpenShopData parseOpenShopData(JSONNode pJsonNode)
	{
		JSONNode shopJsonData = pJsonNode["shopData"];

		OpenShopData tData = new OpenShopData ();
		tData.shopData = ShopData.ParseJsonData (shopJsonData);

		return tData;
	}


	/// <summary>
	/// 处理商店出售成功的回调
	/// </summary>
	public static void GoodsSellSuccess(int goodsId)
	{
		OpenShopData shopData = Singleton<DataManager>.Instance.getData<OpenShopData> ();

		// Only the first goods entry with the ID is marked as bought, because the loop breaks
		// there.
		foreach (GoodsData gData in shopData.shopData.goodsDataList) 
		{
			if(gData.goodId == goodsId)
			{
				gData.isBuy = 1;
				break;
			}
		}
	}

	/// <summary>
	/// 处理商店全部出售成功的回调
	/// </summary>
	public static void GoodsSellAllSuccess()
	{
		OpenShopData shopData = Singleton<DataManager>.Instance.getData<OpenShopData> ();

		foreach (GoodsData gData in shopData.shopData.goodsDataList) {
			gData.isBuy = 1;
		}
	}
	/// <summary>
	/// 刷新商店缓存数据
	/// </summary>
	public static void UpdateGoodsDataList(List<GoodsData> newGoodsData)
	{
		OpenShopData shopData = Singleton<DataManager>.Instance.getData<OpenShopData> ();
		// The list is cleared and refilled in place, so anything holding this same list object
		// sees the new goods.
		shopData.shopData.goodsDataList.Clear ();
		shopData.shopData.goodsDataList.AddRange (newGoodsData);
	}
}
