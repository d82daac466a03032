/*
 * Fetches scrolling notice messages newer than the highest id seen so far and orders them by
 * priority. A static index remembers that highest id across parses, and each request sends it.
 * Parsing raises the index to the largest incoming id, then sorts the list by priority, highest
 * first.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 跑马灯数据
/// </summary>
public class MarqueeData : BaseData
{
    /// <summary>
    /// 跑马灯信息
    /// </summary>
    public List<MarqueeInfo> marqueeDataList;

    /// <summary>
    /// Starts at -1, which is what the first request sends. Each parse can only raise it, because
    /// the search starts from the current value.
    /// </summary>
    private static int nMarqueeIndex = -1;
    public static void RequestMarqueeData()
    {
        SimpleJSON.JSONClass jsonNode = new SimpleJSON.JSONClass();
        jsonNode["messageId"] = nMarqueeIndex;

        Singleton<NetworkManager>.Instance.sendData(14002, jsonNode);
    }

    public static MarqueeData parseMarqueeData(SimpleJSON.JSONNode pJsonNode)
    {
        MarqueeData data = new MarqueeData();

        data.marqueeDataList = new List<MarqueeInfo>();
        SimpleJSON.JSONArray arr = (SimpleJSON.JSONArray)pJsonNode["noticeDataList"];
        // With no array, the list stays empty and the stored index does not change.
        if (arr != null)
        {
            foreach (SimpleJSON.JSONNode node in arr.Childs)
            {
                MarqueeInfo info = MarqueeInfo.ParseJson(node);

                data.marqueeDataList.Add(info);
            }
            // Example: with the index at 5 and incoming ids 6, 9 and 7, the index becomes 9.
            int index = nMarqueeIndex;
            foreach (MarqueeInfo info in data.marqueeDataList)
            {
                if (index< info.id)
                {
                    index = info.id;
                }
            }
            nMarqueeIndex = index;
            // List.Sort is not stable, so messages with equal priority may change their relative
            // order.
            data.marqueeDataList.Sort(SortMarqueInfo);
        }
        return data;
    }

    public static int SortMarqueInfo(MarqueeInfo a, MarqueeInfo b)
    {
        // Comparing b to a gives descending order. Example: priorities 1, 5 and 3 sort to 5, 3, 1.
        return b.priority.CompareTo(a.priority);

    }
}

public class MarqueeInfo
{

    /// <summary>
    /// ID
    /// </summary>
    public int id;
    /// <summary>
    /// 消息
    /// </summary>
    public string msg;

    /// <summary>
    /// 优先级 越大越靠前 
    /// </summary>
    public int priority;

    public static MarqueeInfo ParseJson(SimpleJSON.JSONNode pJsonNode)
    {
        return new MarqueeInfo()
        {
            id = pJsonNode["incId"],
            msg = pJsonNode["message"].Value,
            priority = pJsonNode["priority"],
        };
    }
}
