/*
 * Parses a level-reward activity: the player's level, the remaining time, and gift tiers sorted by
 * ActivityGiftData.SortGift. The badge shows when any tier is Competed.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
//等级奖励
public class LevelRewardData : ActivityDataBase
{
    /// <summary>
    /// Read from "playerLevel"; the badge check ignores it and looks only at the gift states.
    /// </summary>
    public int nPlayerLevel;
    public int nLeftTime;

    public List<ActivityGiftData> mGiftList;

    public LevelRewardData()
    {
        nActivityType = RechargeActivitiesType.Level;
        mGiftList = new List<ActivityGiftData>();
    }

    public static LevelRewardData parseData(JSONNode pNode)
    {
        LevelRewardData _LevelRewardData = new LevelRewardData();
        _LevelRewardData.nPlayerLevel = (int)pNode["playerLevel"];
        _LevelRewardData.nLeftTime = (int)pNode["leftTime"];
        JSONArray gitfArray = (JSONArray)pNode["giftDataList"];
        foreach (JSONNode gitfNode in gitfArray)
        {
            ActivityGiftData gitf = ActivityGiftData.parseData(gitfNode);
            _LevelRewardData.mGiftList.Add(gitf);
        }
        // The sort runs after every gift is in, so the stored order comes from SortGift, not from
        // the JSON.
        _LevelRewardData.mGiftList.Sort(ActivityGiftData.SortGift);
        return _LevelRewardData;
    }

    /// <summary>
    /// Returns at the first Competed gift; an empty list gives false.
    /// </summary>
    public bool bShowRedPoint()
    {
        foreach(ActivityGiftData gift in mGiftList)
        {
            if(gift.nGiftState == (int)GiftState.Competed)
            {
                return true;
            }
        }

        return false;
    }
}
