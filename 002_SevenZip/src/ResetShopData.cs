/*
 * Sends a shop refresh with code 3010 and parses the reply into the refreshed shop, the resources
 * spent and the diamond total.
 */
using System.Collections.Generic;
using SimpleJSON;

public class ResetShopData : BaseData
{
    public ShopData shopData;
	public List<ResourceData> costResource;
    public long Diamond;

    /// <summary>
    /// Stays -1 until the first refresh request; it is set after sendData and holds the latest shop
    /// ID requested.
    /// </summary>
    public static int CurrentShopId = -1;
	public ResetShopData ()
	{
	}

	/// <summary>
	/// 发送刷新商店的协议
	/// </summary>
    public static void requestOpenShop(int shopId)
    {
		JSONClass tJson = new JSONClass ();
		tJson ["shopId"] = (int)shopId;
		
		Singleton<NetworkManager>.Instance.sendData (3010, tJson);
        CurrentShopId = shopId;
    }

	public static ResetShopData parseResetShopData(JSONNode pJsonNode)
	{
	    JSONNode tshopDataNode = pJsonNode["shopData"];

        ResetShopData tData = new ResetShopData();

		tData.costResource = new List<ResourceData>();
        tData.shopData = new ShopData();
		tData.shopData = ShopData.ParseJsonData(tshopDataNode);
		tData.Diamond = (long)pJsonNode["diamond"];

		JSONArray tResourceArray = pJsonNode["costResourceList"] as JSONArray;
		foreach (JSONNode tResource in tResourceArray)
		{
			tData.costResource.Add(ResourceData.ParseJson(tResource));
		}

		return tData;
	}
}
