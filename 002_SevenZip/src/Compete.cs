/*
 * Requests one page of the arena ranking and parses it into RankData entries in server order.
 * RemoveOneChallenge takes one unit of a fixed item out of the local bag without contacting the
 * server.
 */
using UnityEngine;
using System.Collections.Generic;

public class CompeteRankData : BaseData
{
    public List<RankData> RankDataList;

    public static void RequestRankData(int pageCount, int pageSize)
    {
        SimpleJSON.JSONClass tJsonNode = new SimpleJSON.JSONClass();
        // pageCount and pageSize are sent as given; no range check happens here.
        tJsonNode["pageCount"] = pageCount;
        tJsonNode["pageSize"] = pageSize;
        Singleton<NetworkManager>.Instance.sendData(CMDs.COMPETE_RANK, tJsonNode);
    }
    
    public static CompeteRankData ParseCompeteRankData(SimpleJSON.JSONNode tJsonNode)
    {
        CompeteRankData tData = new CompeteRankData();
        tData.RankDataList = new List<RankData>();
        // rankDataList is expected as a JSON array.
        SimpleJSON.JSONArray tRankDataArray = tJsonNode["rankDataList"] as SimpleJSON.JSONArray;
        foreach (SimpleJSON.JSONNode tRankDataJson in tRankDataArray)
        {
            tData.RankDataList.Add(RankData.ParseRankData(tRankDataJson));
        }

        return tData;
    }

    public static void RemoveOneChallenge()
    {
        // Only the client-side bag changes, through BagData.RemoveItem, for a fixed item id and a
        // count of 1.
        BagData.RemoveItem(new BagItemData() { itemId = 20000148, itemCount = 1 });
    }
}

public class RankData
{
    public long TargetID;
    public int Level;
    public string PlayerName;
    public string Avatar;
    public int Rank;
    public int Score;
    public int CombatValue;

    public static RankData ParseRankData(SimpleJSON.JSONNode tJsonNode)
    {
        return new RankData()
        {
            TargetID = (long)tJsonNode["targetId"],
            Level = tJsonNode["level"],
            PlayerName = tJsonNode["playerName"],
            Avatar = tJsonNode["avatar"],
            Rank = tJsonNode["rank"],
            Score = tJsonNode["score"],
            CombatValue = tJsonNode["battlePower"],
        };
    }
}
