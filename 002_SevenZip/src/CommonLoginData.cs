/*
 * Parses a login-reward activity with an id, a remaining time and login gifts in JSON order. It
 * reports a badge as soon as one gift is in the Competed state.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

//通用登录
public class CommonLoginData : ActivityDataBase
{
    /// <summary>
    /// ActivitiesGetGiftData stores this object under this key instead of under the enum number.
    /// </summary>
    public int mActivityID;
    public int mLeftTime;
    public List<ActivityGiftData> mGiftList;

    public CommonLoginData()
    {
        // Sets the CommonLogin tag and an empty list, so an unparsed object shows no badge.
        nActivityType = RechargeActivitiesType.CommonLogin;
        mGiftList = new List<ActivityGiftData>();
    }

    public static CommonLoginData parseData(JSONNode pNode)
    {
        CommonLoginData _CommonLoginData = new CommonLoginData();
        _CommonLoginData.mLeftTime = (int)pNode["leftTime"];
        _CommonLoginData.mActivityID = (int)pNode["activityId"];
        // Gifts are appended in array order, and no sort follows.
        JSONArray gitfArray = (JSONArray)pNode["giftDataList"];
        foreach (JSONNode gitfNode in gitfArray)
        {
            ActivityGiftData gitf = ActivityGiftData.parseData(gitfNode);
            _CommonLoginData.mGiftList.Add(gitf);
        }
        return _CommonLoginData;
    }

    /// <summary>
    /// True when any login gift is Competed (claimable). An empty list gives false.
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
