/*
 * Parses a daily cumulative recharge block: the day's recharge amount read as an int, and a list
 * of tier entries from the "data" array. Unlike the other classes here, it does not derive from
 * ActivityDataBase and has no badge check.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

//每日累计充值
public class CommonDailyRechargeData
{
    public int mDailyRecharge;
    public List<CommonDailyRechargeBaseData> mCommonDailyRechargeDataList;

    /// <summary>
    /// The list exists before parsing, so an empty data array leaves it empty rather than null.
    /// </summary>
    public CommonDailyRechargeData()
    {
        mCommonDailyRechargeDataList = new List<CommonDailyRechargeBaseData>();
    }

    public static CommonDailyRechargeData parseData(JSONNode pNode)
    {
        CommonDailyRechargeData _CommonDailyRechargeData = new CommonDailyRechargeData();
        _CommonDailyRechargeData.mDailyRecharge = (int)pNode["dailyRecharge"];
        JSONArray commonDailyRechargeDataDataArray = (JSONArray)pNode["data"];
        // Tier entries keep the order of the JSON array.
        foreach (JSONNode commonDailyRechargeDataDataNode in commonDailyRechargeDataDataArray)
        {
            CommonDailyRechargeBaseData commonDailyRechargeBaseData = CommonDailyRechargeBaseData.parseData(commonDailyRechargeDataDataNode);
            _CommonDailyRechargeData.mCommonDailyRechargeDataList.Add(commonDailyRechargeBaseData);
        }
        return _CommonDailyRechargeData;
    }
}
