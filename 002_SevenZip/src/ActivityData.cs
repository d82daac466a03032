/*
 * Turns server JSON for recharge activities into plain data objects: single gift entries, lottery
 * log lines, limited gifts, the daily-recharge activity with its gift list, and the first-recharge
 * state. The two activity classes derive from ActivityDataBase and set their activity type in
 * their constructors, so any instance built through parseData already carries its type. Each of
 * the two also offers bShowRedPoint, which looks only at the parsed gift states.
 */
using System.Collections.Generic;
using SimpleJSON;

public class ActivityDataBase
{
	public RechargeActivitiesType nActivityType;
}

#region 每日红利
public class ActivityGiftData
{
    public int nGiftId;
    public int nGiftState;
    public static ActivityGiftData parseData(JSONNode pJson)
    {
        return new ActivityGiftData
        {
            nGiftId = (int)pJson["giftId"],
            nGiftState = (int)pJson["giftState"]
        };
    }

    /// <summary>
    /// Comparison for List.Sort that orders gifts by ascending nGiftId, so gifts with ids 3, 1, 2
    /// come out as 1, 2, 3.
    /// </summary>
    public static int SortGift(ActivityGiftData a, ActivityGiftData b)
    {
        return a.nGiftId.CompareTo(b.nGiftId);
    }
}

public class ActivityLotteryListInfo
{
	public long time;
    public string content;

    public static ActivityLotteryListInfo parseData(JSONNode pJson)
    {
        // The reply key "date" fills time as a long, and "content" fills content.
        return new ActivityLotteryListInfo
        {
            time = (long)pJson["date"],
            content = (string)pJson["content"]
        };
    }
}

public class ActivityLimitGiftData
{
    public int nGiftId;
    public int nGiftState;
    public int nNum;
    public int nTotalNum;
    public int nValue;

    public static ActivityLimitGiftData parseData(JSONNode pJson)
    {
        return new ActivityLimitGiftData
        {
            nGiftId = (int)pJson["giftId"],
            nGiftState = (int)pJson["giftState"],
            nNum = (int)pJson["num"],
            nTotalNum = (int)pJson["totalNum"],
            nValue = (int)pJson["value"]
        };
    }
}

public class CommonDailyRechargeBaseData : ActivityDataBase
{
    public int mLeftTime;
    public int mActivityID;
    public List<ActivityGiftData> mGiftList;

    public CommonDailyRechargeBaseData()
    {
         nActivityType = RechargeActivitiesType.CommonDailyRecharge;
         // The list is created here so parseData can append to it directly, and so an instance
         // with no parsed gifts has an empty list instead of null.
         mGiftList = new List<ActivityGiftData>();
    }

    public static CommonDailyRechargeBaseData parseData(JSONNode pNode)
    {
        CommonDailyRechargeBaseData tData = new CommonDailyRechargeBaseData();
        tData.mLeftTime = (int)pNode["leftTime"];
        tData.mActivityID = (int)pNode["activityId"];

        JSONArray tJSONObjList = (JSONArray)pNode["giftDataList"];
        foreach (JSONNode t in tJSONObjList)
        {
            ActivityGiftData tREP = ActivityGiftData.parseData(t);
            tData.mGiftList.Add(tREP);
        }
        return tData;
    }

	/// <summary>
	/// Returns true as soon as one gift has state 1. An empty list gives false.
	/// </summary>
	public bool bShowRedPoint()
	{
		foreach (ActivityGiftData data in mGiftList)
		{
			if (data.nGiftState == 1)
			{
				return true;
			}
		}
		return false;
	}
}
#endregion

#region 首冲
public class FirstRechargeData : ActivityDataBase
{
	public int nTotalRecharge;
	public int nGiftState;

    public FirstRechargeData()
    {
        nActivityType = RechargeActivitiesType.FirstRecharge;
    }

    public static FirstRechargeData parseData(JSONNode pNode)
    {
        // The object initializer runs the constructor first, so nActivityType is still set to
        // FirstRecharge.
        return new FirstRechargeData
        {
            nTotalRecharge = (int)pNode["totalRecharge"],
            nGiftState = (int)pNode["giftState"]
        };
    }

	public bool bShowRedPoint()
	{
		return nGiftState == 1;
	}
}
#endregion
