/*
 * Parses a limited-stock purchase activity into a list of ActivityLimitGiftData. The list keeps
 * JSON order because no sort is applied. bShowRedPoint combines each gift's state with its stock
 * counts to decide on a badge.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
//活动限时抢购
public class AmountLimitRewardData : ActivityDataBase
{
    public List<ActivityLimitGiftData> mDataList;

    /// <summary>
    /// The constructor sets the AmountLimit tag and an empty list, so bShowRedPoint on an unparsed
    /// object returns false.
    /// </summary>
    public AmountLimitRewardData()
    {
        nActivityType = RechargeActivitiesType.AmountLimit;
        mDataList = new List<ActivityLimitGiftData>();
    }

    public static AmountLimitRewardData parseData(JSONNode pNode)
    {
        AmountLimitRewardData _AmountLimitRewardData = new AmountLimitRewardData();
        // Each array element becomes one gift through ActivityLimitGiftData.parseData.
        JSONArray gitfArray = (JSONArray)pNode["giftDataList"];
        foreach (JSONNode gitfNode in gitfArray)
        {
            ActivityLimitGiftData gitf = ActivityLimitGiftData.parseData(gitfNode);
            _AmountLimitRewardData.mDataList.Add(gitf);
        }
        return _AmountLimitRewardData;
    }

    /// <summary>
    /// A gift needs both a Competed (claimable) state and stock left. For example, nNum 5 of nTotalNum 5 gives
    /// no badge.
    /// </summary>
    public bool bShowRedPoint()
    {
        foreach (ActivityLimitGiftData gift in mDataList)
        {
            // Example: state Competed with nNum 2 of nTotalNum 5 shows the badge; any other state
            // shows none, whatever the stock.
            if (gift.nGiftState == (int)GiftState.Competed && gift.nNum < gift.nTotalNum)
            {
                return true;
            }
        }

        return false;
    }
}
