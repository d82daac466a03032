/*
 * Holds a lottery activity: how many draws remain, plus two draw-record lists, one server-wide and
 * one for the player, each parsed entry by entry from JSON. The remaining count alone drives the
 * red-point badge.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
//抽奖
public class ActivityLotteryData : ActivityDataBase
{
    public int nCount;      //可执行活动的次数

    public List<ActivityLotteryListInfo> mServerRecordList;     //服务器抽中记录

    public List<ActivityLotteryListInfo> mPlayerRecordList;      //玩家抽中记录

    /// <summary>
    /// The constructor sets the Lottery tag and creates both lists, so a fresh object has empty,
    /// non-null records before parseData fills them.
    /// </summary>
    public ActivityLotteryData()
    {
        nActivityType = RechargeActivitiesType.Lottery;
        mServerRecordList = new List<ActivityLotteryListInfo>();
        mPlayerRecordList = new List<ActivityLotteryListInfo>();
    }

    public static ActivityLotteryData parseData(JSONNode pNode)
    {
        ActivityLotteryData activityLotteryData = new ActivityLotteryData();
        activityLotteryData.nCount = (int)pNode["count"];
        // Server records are read before player records, and each list keeps the order of its JSON
        // array.
        JSONArray serverRecordArray = (JSONArray)pNode["serverRecordList"];
        foreach (JSONNode serverRecordNode in serverRecordArray)
        {
            ActivityLotteryListInfo serverInfo = ActivityLotteryListInfo.parseData(serverRecordNode);
            activityLotteryData.mServerRecordList.Add(serverInfo);
        }
        JSONArray playerRecordArray = (JSONArray)pNode["playerRecordList"];
        foreach (JSONNode playerRecordNode in playerRecordArray)
        {
            ActivityLotteryListInfo playerInfo = ActivityLotteryListInfo.parseData(playerRecordNode);
            activityLotteryData.mPlayerRecordList.Add(playerInfo);
        }
        return activityLotteryData;
    }


    /// <summary>
    /// The badge shows while nCount is positive; a count of 0 or a negative count gives false.
    /// </summary>
    public bool bShowRedPoint()
    {
        return nCount > 0;
    }
}
