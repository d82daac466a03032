/*
 * Parses a recharge-target activity: the cycle's recharge total as a float, the remaining time,
 * and gift tiers sorted by ActivityGiftData.SortGift. The badge shows when any tier is Competed.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
//充值达标
public class RechargeLimitRewardData : ActivityDataBase
{
    /// <summary>
    /// A float even though its name starts with n, so fractional totals from "cycleRecharge" are
    /// kept.
    /// </summary>
    public float nCycleRecharge;//活动持续时间内充值总额
    public int nLeftTime;

    public List<ActivityGiftData> mGiftList;

    public RechargeLimitRewardData()
    {
        // Sets the RechargeLimit tag and an empty list before parsing.
        nActivityType = RechargeActivitiesType.RechargeLimit;
        mGiftList = new List<ActivityGiftData>();
    }

    public static RechargeLimitRewardData parseData(JSONNode pNode)
    {
        RechargeLimitRewardData _RechargeLimitRewardData = new RechargeLimitRewardData();
        // The total and the remaining time are read before the gift array.
        _RechargeLimitRewardData.nCycleRecharge= (float)pNode["cycleRecharge"];
        _RechargeLimitRewardData.nLeftTime = (int)pNode["leftTime"];
        JSONArray gitfArray = (JSONArray)pNode["giftDataList"];
        foreach (JSONNode gitfNode in gitfArray)
        {
            ActivityGiftData gitf = ActivityGiftData.parseData(gitfNode);
            _RechargeLimitRewardData.mGiftList.Add(gitf);
        }
        // The sort runs once all tiers are in, so the list follows SortGift order rather than JSON
        // order.
        _RechargeLimitRewardData.mGiftList.Sort(ActivityGiftData.SortGift);
        return _RechargeLimitRewardData;
    }

    /// <summary>
    /// True when any tier is Competed (claimable). The total itself is not compared with the tiers here.
    /// </summary>
    public bool bShowRedPoint()
    {
        foreach (ActivityGiftData gift in mGiftList)
        {
            if (gift.nGiftState == (int)GiftState.Competed)
            {
                return true;
            }
        }

        return false;
    }
}
