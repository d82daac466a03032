/*
 * Requests the kill rankings for both camps with no body, opening the wait dialog, and parses the
 * reply into two lists sorted by rank. "redKillRankList" feeds SentinelRankList and
 * "blueKillRankList" feeds ScourgeRankList. This is the same red-to-Sentinel mapping that the
 * battle info and report parsers use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// 杀敌排行
/// </summary>
public class ViewKillRankData : BaseData
{
    /// <summary>
    /// 天灾 排行
    /// </summary>
    public System.Collections.Generic.List<KillRankData> SentinelRankList;
    /// <summary>
    /// 神卫 排行
    /// </summary>
    public System.Collections.Generic.List<KillRankData> ScourgeRankList;

    public ViewKillRankData()
    {
    }

    public static void RequestData()
    {
        Singleton<NetworkManager>.Instance.sendData(16016, null);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public static ViewKillRankData ParseData(SimpleJSON.JSONNode pJsonNode)
    {
        ViewKillRankData tRelicKillRankData = new ViewKillRankData();
        // Both lists exist before parsing, so an empty ranking array still leaves an empty,
        // non-null list.
        tRelicKillRankData.ScourgeRankList = new System.Collections.Generic.List<KillRankData>();
        tRelicKillRankData.SentinelRankList = new System.Collections.Generic.List<KillRankData>();

        SimpleJSON.JSONArray tRedKillListArray = pJsonNode["redKillRankList"].AsArray;
        foreach (SimpleJSON.JSONNode tRankNode in tRedKillListArray)
        {
            tRelicKillRankData.SentinelRankList.Add(KillRankData.ParseData(tRankNode));
        }

        SimpleJSON.JSONArray tBlueKillListArray = pJsonNode["blueKillRankList"].AsArray;
        foreach (SimpleJSON.JSONNode tRankNode in tBlueKillListArray)
        {
            tRelicKillRankData.ScourgeRankList.Add(KillRankData.ParseData(tRankNode));
        }
        // Both lists are sorted only after all entries are added, so callers get ascending rank
        // whatever order the server sent.
        SortByRank(tRelicKillRankData.ScourgeRankList);
        SortByRank(tRelicKillRankData.SentinelRankList);
        return tRelicKillRankData;
    }

    /// <summary>
    /// Sorts in place by Rank, lowest first, so ranks 3, 1, 2 become 1, 2, 3. Entries with equal
    /// rank compare as 0 and have no guaranteed order.
    /// </summary>
    public static void SortByRank(List<KillRankData> list)
    {
        list.Sort(
          delegate (KillRankData left, KillRankData right)
          {
              if (left.Rank > right.Rank) return 1;
              else if (left.Rank < right.Rank) return -1;
              else return 0;
          }
            );
    }
}
