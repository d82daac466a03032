using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 贡献: the guild's gold donations after a donation, the player's contribution and the reward.
/// (SocialityDonateData.cs holds the older copy of SocialityDonateDataStore, which stays out.)
/// </summary>
public class SocialityDonateData : BaseData
{
    public int donateGold;
    public int maxDonateGold;
    public int curContribute;
    public int allianceGolden;
    public List<ResourceData> mRewardList;

    /// <summary>
    /// pCount is the number of donation steps (SocialityDonateMetadata), not the gold.
    /// </summary>
    public static void RequestDonate(int pDonateID, int pCount)
    {
        JSONClass requestData = new JSONClass();
        requestData["donateId"] = pDonateID;
        requestData["count"] = pCount;
        NetworkManager.Instance.sendData(15009, requestData);
    }

    public static SocialityDonateData parseData(JSONNode pNode)
    {
        SocialityDonateData data = new SocialityDonateData();
        data.donateGold = (int)pNode["donateGold"];
        data.maxDonateGold = (int)pNode["maxDonateGold"];
        data.curContribute = (int)pNode["curContribute"];
        data.allianceGolden = (int)pNode["allianceGolden"];
        data.mRewardList = new List<ResourceData>();
        if (pNode["rewardList"] is JSONArray)
        {
            foreach (JSONNode rewardNode in (JSONArray)pNode["rewardList"])
            {
                data.mRewardList.Add(ResourceData.ParseJson(rewardNode));
            }
        }
        return data;
    }
}
