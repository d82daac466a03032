using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 公会资产: the items the guild holds (Value1 item id, Value2 count).
/// </summary>
public class SocialityAssetsData : BaseData
{
    public List<ResourceData> goodsList;

    public static void RequestAssets()
    {
        NetworkManager.Instance.sendData(15027, new JSONClass());
    }

    public static SocialityAssetsData parseData(JSONNode pNode)
    {
        SocialityAssetsData data = new SocialityAssetsData();
        data.goodsList = new List<ResourceData>();
        if (pNode["goodsList"] is JSONArray)
        {
            foreach (JSONNode goodsNode in (JSONArray)pNode["goodsList"])
            {
                data.goodsList.Add(ResourceData.ParseJson(goodsNode));
            }
        }
        return data;
    }

    public static SocialityAssetsData getCurrent()
    {
        return DataManager.Instance.getData<SocialityAssetsData>();
    }

    /// <summary>
    /// How many of the item the guild holds; 0 when it holds none or no assets reply came yet.
    /// </summary>
    public static int GetAssetCount(int pItemID)
    {
        SocialityAssetsData data = getCurrent();
        if (data != null)
        {
            foreach (ResourceData goods in data.goodsList)
            {
                if (goods.Type == ResourceType.Item && goods.Value1 == pItemID)
                {
                    return goods.Value2;
                }
            }
        }
        return 0;
    }
}
