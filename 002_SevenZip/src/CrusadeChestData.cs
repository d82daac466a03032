/*
 * Claims the crusade chest. requestCrusadeChestData sends code 11005 with no payload,
 * parseCrusadeChestData reads the chest ID and earned resources from the reply, and getCurrent
 * returns the instance DataManager holds.
 */
using System.Collections.Generic;
using SimpleJSON;

/// 
/// 领取战役宝箱
/// 
public class CrusadeChestData : BaseData
{
    public int chestID;

    public List<ResourceData> rewards;

    public CrusadeChestData()
    {
    }

    public static void requestCrusadeChestData()
    {
        Singleton<NetworkManager>.Instance.sendData(11005, null);
    }

    public static CrusadeChestData parseCrusadeChestData(SimpleJSON.JSONNode pJsonNode)
    {
        CrusadeChestData tData = new CrusadeChestData();
        tData.chestID = (int)pJsonNode["rewardId"];
        tData.rewards = new List<ResourceData>();
        // earnResourceList is cast directly, so it must arrive as an array.
        JSONArray tArray = (JSONArray)pJsonNode["earnResourceList"];
        foreach (JSONNode tNode in tArray)
        {
            tData.rewards.Add(ResourceData.ParseJson(tNode));
        }
        return tData;
    }

    public static CrusadeChestData getCurrent()
    {
        return Singleton<DataManager>.Instance.getData<CrusadeChestData>();
    }

}
