/*
 * Parses a daily recharge activity keyed by activityId, with a remaining time, today's recharge as
 * a float, and gifts kept in JSON order. The badge shows when any gift is Competed.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

//累计每日首笔充值
public class CommonTotalDialyRechargeData : ActivityDataBase
{
    /// <summary>
    /// ActivitiesGetGiftData stores this object in ActivitiesInfoData under this id.
    /// </summary>
    public int mActivityID;
    public int mLeftTime;
    /// <summary>
    /// A float read from "dailyRecharge", so a fractional amount is kept rather than cut to a whole
    /// number.
    /// </summary>
    public float mTodayRecharge;
    public List<ActivityGiftData> mGiftList;

    public CommonTotalDialyRechargeData()
    {
        mGiftList = new List<ActivityGiftData>();
    }

    public static CommonTotalDialyRechargeData parseData(JSONNode pNode)
    {
        CommonTotalDialyRechargeData _CommonTotalDialyRechargeData = new CommonTotalDialyRechargeData();
        _CommonTotalDialyRechargeData.mLeftTime = (int)pNode["leftTime"];
        _CommonTotalDialyRechargeData.mActivityID = (int)pNode["activityId"];
        _CommonTotalDialyRechargeData.mTodayRecharge = (float)pNode["dailyRecharge"];
        JSONArray gitfArray = (JSONArray)pNode["giftDataList"];
        foreach (JSONNode gitfNode in gitfArray)
        {
            ActivityGiftData gitf = ActivityGiftData.parseData(gitfNode);
            _CommonTotalDialyRechargeData.mGiftList.Add(gitf);
        }
        return _CommonTotalDialyRechargeData;
    }

    /// <summary>
    /// Returns at the first Competed gift; an empty list, or one with no Competed gift, gives
    /// false.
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
