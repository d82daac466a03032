/*
 * Parses a weekly reward activity that holds only a gift list, sorted by ActivityGiftData.SortGift
 * after loading. The badge depends only on the gift states.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
//特惠月卡
public class WeeklyRewardData : ActivityDataBase
{
    public List<ActivityGiftData> mGiftList;

    public WeeklyRewardData()
    {
        // Sets the Weekly tag and an empty list, so an unparsed object reports no badge.
        nActivityType = RechargeActivitiesType.Weekly;
        mGiftList = new List<ActivityGiftData>();
    }

    public static WeeklyRewardData parseData(JSONNode pNode)
    {
        WeeklyRewardData _WeeklyRewardData = new WeeklyRewardData();
        JSONArray gitfArray = (JSONArray)pNode["giftDataList"];
        foreach (JSONNode gitfNode in gitfArray)
        {
            ActivityGiftData gitf = ActivityGiftData.parseData(gitfNode);
            _WeeklyRewardData.mGiftList.Add(gitf);
        }
        // The sort runs after every gift is added, so the stored order comes from SortGift, not
        // from the JSON.
        _WeeklyRewardData.mGiftList.Sort(ActivityGiftData.SortGift);
        return _WeeklyRewardData;
    }

    /// <summary>
    /// True as soon as any gift is Competed (claimable). An empty list gives false.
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
