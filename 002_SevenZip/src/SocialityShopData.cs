using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 公会商店: the guild shop's goods, its clock and next refresh (milliseconds), and the cost of a
/// reset.
/// </summary>
public class SocialityShopData : BaseData
{
    public int shopId;
    public long thisTime;
    public long nextTime;
    public List<GoodsData> memberList;
    public List<ResourceData> costResource;

    public static void RequestSocialityShop()
    {
        NetworkManager.Instance.sendData(15016, new JSONClass());
    }

    /// <summary>
    /// The goods id is kept in BuyItemData.CurrentBuyGoodsId for the reply.
    /// </summary>
    public static void RequestBuyGoods(int pGoodsID)
    {
        BuyItemData.CurrentBuyGoodsId = pGoodsID;
        JSONClass requestData = new JSONClass();
        requestData["goodsId"] = pGoodsID;
        NetworkManager.Instance.sendData(15017, requestData);
    }

    public static void RequestResetSocialityShop()
    {
        NetworkManager.Instance.sendData(15018, new JSONClass());
    }

    public static SocialityShopData parseData(JSONNode pNode)
    {
        SocialityShopData data = new SocialityShopData();
        data.shopId = (int)pNode["shopId"];
        data.thisTime = (long)pNode["thisTime"];
        data.nextTime = (long)pNode["nextTime"];
        data.memberList = new List<GoodsData>();
        if (pNode["memberList"] is JSONArray)
        {
            foreach (JSONNode goodsNode in (JSONArray)pNode["memberList"])
            {
                data.memberList.Add(GoodsData.ParseGoodsData(goodsNode));
            }
        }
        data.costResource = new List<ResourceData>();
        if (pNode["costResource"] is JSONArray)
        {
            foreach (JSONNode costNode in (JSONArray)pNode["costResource"])
            {
                data.costResource.Add(ResourceData.ParseJson(costNode));
            }
        }
        return data;
    }

    /// <summary>
    /// Marks the goods bought in the stored shop and tells the shop window.
    /// </summary>
    public static void GoodsSellSuccess(int pGoodsID)
    {
        SocialityShopData data = DataManager.Instance.getData<SocialityShopData>();
        if (data != null)
        {
            foreach (GoodsData goods in data.memberList)
            {
                if (goods.goodId == pGoodsID)
                {
                    goods.isBuy = 1;
                }
            }
        }
        NotifyManager.RaiseEvent(SocialityEvent.SocialityShopBuyRequest.ToString());
    }
}
