/*
 * Parses a level-up reward activity that holds only a gift list, sorted by
 * ActivityGiftData.SortGift after loading. The badge depends on the gift states alone.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
//首冲等级提升
public class LevelUpdateData : ActivityDataBase
{
    public List<ActivityGiftData> mGiftList;

    public LevelUpdateData()
    {
        // Sets the LevelUpdate tag and an empty list, so an unparsed object reports no badge.
        nActivityType = RechargeActivitiesType.LevelUpdate;
        mGiftList = new List<ActivityGiftData>();
    }

    public static LevelUpdateData parseData(JSONNode pNode)
    {
        LevelUpdateData _LevelUpdateData = new LevelUpdateData();
        JSONArray gitfArray = (JSONArray)pNode["giftDataList"];
        foreach (JSONNode gitfNode in gitfArray)
        {
            ActivityGiftData gitf = ActivityGiftData.parseData(gitfNode);
            _LevelUpdateData.mGiftList.Add(gitf);
        }
        // The sort runs once after every gift has been added, so the order no longer matches the
        // JSON.
        _LevelUpdateData.mGiftList.Sort(ActivityGiftData.SortGift);
        return _LevelUpdateData;
    }

    /// <summary>
    /// True when any level-up gift is Competed (claimable). An empty list gives false.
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
