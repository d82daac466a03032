/*
 * Parses a first-daily-recharge activity into today's recharge amount, a remaining time and a gift
 * list in JSON order. The badge depends only on gift states.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
//每日首笔充值
public class DailyRechargeData : ActivityDataBase
{
    public List<ActivityGiftData> mGiftList;
    /// <summary>
    /// A float from "dailyRecharge", so fractional amounts are kept; the badge check does not use
    /// it.
    /// </summary>
    public float TodayRecharge;
    public int mLeftTime;

    public DailyRechargeData()
    {
        // Sets the DailyRecharge tag and an empty gift list before any parsing.
        nActivityType = RechargeActivitiesType.DailyRecharge;
        mGiftList = new List<ActivityGiftData>();
    }

    public static DailyRechargeData parseData(JSONNode pNode)
    {
        DailyRechargeData _DailyRechargeData = new DailyRechargeData();
        // The array is fetched first but walked only after the two scalars are stored; this order
        // does not change the result.
        JSONArray gitfArray = (JSONArray)pNode["giftDataList"];
        _DailyRechargeData.TodayRecharge = (float)pNode["dailyRecharge"];
        _DailyRechargeData.mLeftTime = (int)pNode["leftTime"];
        foreach (JSONNode gitfNode in gitfArray)
        {
            ActivityGiftData gitf = ActivityGiftData.parseData(gitfNode);
            _DailyRechargeData.mGiftList.Add(gitf);
        }
        return _DailyRechargeData;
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
