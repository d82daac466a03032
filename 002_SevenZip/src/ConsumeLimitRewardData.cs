/*
 * Parses a diamond-spend target activity: the spend total for the cycle, the remaining time, and
 * gift tiers that are sorted with ActivityGiftData.SortGift once loading ends. The badge shows
 * when any tier is Competed.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
//消费达标
public class ConsumeLimitRewardData : ActivityDataBase
{
    public int nCycleDiamond;//活动持续时间内钻石消耗总数
    public int nLeftTime;

    public List<ActivityGiftData> mGiftList;

    public ConsumeLimitRewardData()
    {
        nActivityType = RechargeActivitiesType.ConsumeLimit;
        mGiftList = new List<ActivityGiftData>();
    }

    public static ConsumeLimitRewardData parseData(JSONNode pNode)
    {
        ConsumeLimitRewardData _ConsumeLimitRewardData = new ConsumeLimitRewardData();
        // Both scalars are read before the gift array; neither one affects the badge.
        _ConsumeLimitRewardData.nCycleDiamond = (int)pNode["cycleDiamond"];
        _ConsumeLimitRewardData.nLeftTime = (int)pNode["leftTime"];
        JSONArray gitfArray = (JSONArray)pNode["giftDataList"];
        foreach (JSONNode gitfNode in gitfArray)
        {
            ActivityGiftData gitf = ActivityGiftData.parseData(gitfNode);
            _ConsumeLimitRewardData.mGiftList.Add(gitf);
        }
        // Sorting happens once, after all gifts are added, so the final order follows SortGift
        // rather than JSON order.
        _ConsumeLimitRewardData.mGiftList.Sort(ActivityGiftData.SortGift);
        return _ConsumeLimitRewardData;
    }

    /// <summary>
    /// Returns true at the first Competed tier; an empty list gives false.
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
