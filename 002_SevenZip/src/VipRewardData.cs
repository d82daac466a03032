/*
 * Parses a VIP level-reward activity: the VIP level and gift tiers sorted by
 * ActivityGiftData.SortGift. ActivitiesGetGiftData passes the result to both ActivitiesInfoData
 * and VIPDetail.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
//vip等级奖励
public class VipRewardData : ActivityDataBase
{
    /// <summary>
    /// Read from "vipLevel"; the badge check ignores it and looks only at the gift states.
    /// </summary>
    public int nVipLevel;
    public List<ActivityGiftData> mGiftList;

    public VipRewardData()
    {
        // Sets the Vip tag and an empty list before parsing.
        nActivityType = RechargeActivitiesType.Vip;
        mGiftList = new List<ActivityGiftData>();
    }

    public static VipRewardData parseData(JSONNode pNode)
    {
        VipRewardData _VipRewardData = new VipRewardData();
        _VipRewardData.nVipLevel= (int)pNode["vipLevel"];
        JSONArray gitfArray = (JSONArray)pNode["giftDataList"];
        foreach (JSONNode gitfNode in gitfArray)
        {
            ActivityGiftData gitf = ActivityGiftData.parseData(gitfNode);
            _VipRewardData.mGiftList.Add(gitf);
        }
        // Sorting after loading makes the list follow SortGift order rather than JSON order.
        _VipRewardData.mGiftList.Sort(ActivityGiftData.SortGift);
        return _VipRewardData;
    }

    /// <summary>
    /// True when some VIP gift is Competed (claimable). An empty list gives false.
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
