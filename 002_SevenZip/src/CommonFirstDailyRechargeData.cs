/*
 * Parses a first-daily-recharge activity that carries its own activityId, a remaining time and a
 * gift list kept in JSON order. The badge check returns true at the first gift in the Competed
 * state.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

//通用首次每日充值
public class CommonFirstDailyRechargeData : ActivityDataBase
{
    /// <summary>
    /// ActivitiesGetGiftData uses this as the key when it stores the object in ActivitiesInfoData.
    /// </summary>
    public int mActivityID;
    public int mLeftTime;
    public List<ActivityGiftData> mGiftList;

    public CommonFirstDailyRechargeData()
    {
        // The gift list is created up front so parsing can append to it and an unparsed object
        // reports no badge.
        mGiftList = new List<ActivityGiftData>();
    }

    public static CommonFirstDailyRechargeData parseData(JSONNode pNode)
    {
        CommonFirstDailyRechargeData _CommonFirstDailyRechargeData = new CommonFirstDailyRechargeData();
        // leftTime and activityId are read before the gifts, and the gift list is not sorted
        // afterwards.
        _CommonFirstDailyRechargeData.mLeftTime = (int)pNode["leftTime"];
        _CommonFirstDailyRechargeData.mActivityID = (int)pNode["activityId"];
        JSONArray gitfArray = (JSONArray)pNode["giftDataList"];
        foreach (JSONNode gitfNode in gitfArray)
        {
            ActivityGiftData gitf = ActivityGiftData.parseData(gitfNode);
            _CommonFirstDailyRechargeData.mGiftList.Add(gitf);
        }
        return _CommonFirstDailyRechargeData;
    }

    /// <summary>
    /// True when any gift is Competed (claimable). An empty list gives false.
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
