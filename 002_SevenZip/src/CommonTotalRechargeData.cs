/*
 * Parses a cumulative recharge activity: its id, remaining time, the recharge total from the
 * "recharge" key, and gift tiers in JSON order. The badge depends only on whether a tier is
 * Competed.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

//通用累计充值
public class CommonTotalRechargeData : ActivityDataBase
{
    /// <summary>
    /// ActivitiesGetGiftData stores this object in ActivitiesInfoData under this id.
    /// </summary>
    public int mActivityID;
    public int mLeftTime;
    /// <summary>
    /// Read as an int from "recharge"; bShowRedPoint does not use it, only the gift states.
    /// </summary>
    public int mRechargeValue;
    public List<ActivityGiftData> mGiftList;

    public CommonTotalRechargeData()
    {
        nActivityType = RechargeActivitiesType.CommonTotalRecharge;
        mGiftList = new List<ActivityGiftData>();
    }

    public static CommonTotalRechargeData parseData(JSONNode pNode)
    {
        CommonTotalRechargeData _CommonTotalRechargeData = new CommonTotalRechargeData();
        _CommonTotalRechargeData.mLeftTime = (int)pNode["leftTime"];
        _CommonTotalRechargeData.mActivityID = (int)pNode["activityId"];
        _CommonTotalRechargeData.mRechargeValue = (int)pNode["recharge"];
        JSONArray gitfArray = (JSONArray)pNode["giftDataList"];
        foreach (JSONNode gitfNode in gitfArray)
        {
            ActivityGiftData gitf = ActivityGiftData.parseData(gitfNode);
            _CommonTotalRechargeData.mGiftList.Add(gitf);
        }
        return _CommonTotalRechargeData;
    }

    /// <summary>
    /// Stops at the first Competed tier; with no gifts, or with none Competed, it returns false.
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
