/*
 * Parses a shop's ID, current time, next refresh time and goods list from a JSON node;
 * OpenShopData and ResetShopData both build their shop with it.
 */
using System.Collections.Generic;
using SimpleJSON;
public class ShopData 
{
	public int shopId; //1表示普通商店,2表示黑市,3表示神秘商店,4表示竞技商店,5表示活动商店,6表示荣耀商店
	public long thisTime; //当前时间
	public long nextTime; //下次刷新时间
	public List<GoodsData> goodsDataList;


	public ShopData ()
	{

	}

	public static ShopData ParseJsonData(JSONNode jsonNode)
	{
		ShopData shopData = new ShopData ();

		shopData.goodsDataList = new List<GoodsData> ();
		shopData.shopId = (int)jsonNode["shopId"];
		shopData.thisTime = (long)jsonNode["thisTime"];
		shopData.nextTime = (long)jsonNode["nextTime"];

		// goodsDataList must arrive as an array for the loop to run; goods keep the order they
		// arrive in.
		JSONArray jsonArray= jsonNode ["goodsDataList"] as JSONArray;
		foreach (JSONNode jsonData in jsonArray) 
		{
			shopData.goodsDataList.Add(GoodsData.ParseGoodsData(jsonData));
		}

		return shopData;
	}

}
