/*
 * Parses a VIP discount-pack activity into a gift list sorted by ActivityGiftData.SortGift.
 * ActivitiesGetGiftData passes the result to both ActivitiesInfoData and VIPDetail.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
//VIP特惠一折礼包
public class VIPBuyData : ActivityDataBase
{
    public List<ActivityGiftData> mGiftList;

    public VIPBuyData()
    {
        // Sets the VipBuy tag and an empty list, so an unparsed object reports no badge.
        nActivityType = RechargeActivitiesType.VipBuy;
        mGiftList = new List<ActivityGiftData>();
    }

    public static VIPBuyData parseData(JSONNode pNode)
    {
        VIPBuyData _VIPBuyData = new VIPBuyData();
        JSONArray gitfArray = (JSONArray)pNode["giftDataList"];
        foreach (JSONNode gitfNode in gitfArray)
        {
            ActivityGiftData gitf = ActivityGiftData.parseData(gitfNode);
            _VIPBuyData.mGiftList.Add(gitf);
        }
        // Sorted once after loading; the stored order comes from SortGift, not from the JSON.
        _VIPBuyData.mGiftList.Sort(ActivityGiftData.SortGift);
        return _VIPBuyData;
    }

    /// <summary>
    /// True if any pack is Competed (claimable). An empty list gives false.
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
