using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// 公会抽奖: the prize slot drawn (from 1), the draws used today and what was won.
/// (SocialityLotteryData.cs holds the older copy of SocialityLotteryDataStore, which stays out.)
/// </summary>
public class SocialityLotteryData : BaseData
{
    public int lotteryId;
    public int lotteryCount;
    public List<ResourceData> mEarnList;

    public static void RequestLottery()
    {
        NetworkManager.Instance.sendData(15026, new JSONClass());
    }

    public static SocialityLotteryData parseData(JSONNode pNode)
    {
        SocialityLotteryData data = new SocialityLotteryData();
        data.lotteryId = (int)pNode["lotteryId"];
        data.lotteryCount = (int)pNode["lotteryCount"];
        data.mEarnList = new List<ResourceData>();
        if (pNode["earnList"] is JSONArray)
        {
            foreach (JSONNode earnNode in (JSONArray)pNode["earnList"])
            {
                data.mEarnList.Add(ResourceData.ParseJson(earnNode));
            }
        }
        return data;
    }
}
