/*
 * Parses a cumulative-spend activity: its id, remaining time, the spend so far from the "consume"
 * key, and gift tiers in JSON order. The badge depends only on the gift states.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

//通用累计消耗
public class CommonTotalConsumeData : ActivityDataBase
{
    /// <summary>
    /// ActivitiesGetGiftData stores this object in ActivitiesInfoData under this id.
    /// </summary>
    public int mActivityID;
    public int mLeftTime;
    /// <summary>
    /// The spend so far, read as an int from "consume"; nothing else in this class reads it.
    /// </summary>
    public int mConsumeValue;
    public List<ActivityGiftData> mGiftList;

    public CommonTotalConsumeData()
    {
        // The type tag and the empty list are set before parsing, so the object is usable even if
        // no gifts arrive.
        nActivityType = RechargeActivitiesType.CommonTotalConsume;
        mGiftList = new List<ActivityGiftData>();
    }

    public static CommonTotalConsumeData parseData(JSONNode pNode)
    {
        CommonTotalConsumeData _CommonTotalConsumeData = new CommonTotalConsumeData();
        _CommonTotalConsumeData.mLeftTime = (int)pNode["leftTime"];
        _CommonTotalConsumeData.mActivityID = (int)pNode["activityId"];
        _CommonTotalConsumeData.mConsumeValue = (int)pNode["consume"];
        // No sort is applied, so the tiers stay in the order the JSON lists them.
        JSONArray gitfArray = (JSONArray)pNode["giftDataList"];
        foreach (JSONNode gitfNode in gitfArray)
        {
            ActivityGiftData gitf = ActivityGiftData.parseData(gitfNode);
            _CommonTotalConsumeData.mGiftList.Add(gitf);
        }
        return _CommonTotalConsumeData;
    }

    /// <summary>
    /// True when any gift is Competed (claimable). The spend total is not checked here.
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
