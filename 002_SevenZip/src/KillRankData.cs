/*
 * Builds one kill-ranking entry from a JSON node, reading playerName, killCount and rank into the
 * matching fields.
 */
using SimpleJSON;
using UnityEngine;

public class KillRankData
{
    public string PlayerName;
    public int KillCount;
    public int Rank;

    public KillRankData()
    { }

    public static KillRankData ParseData(JSONNode pJsonNode)
    {
        KillRankData tData = new KillRankData();
        tData.PlayerName = pJsonNode["playerName"];
        tData.KillCount = pJsonNode["killCount"];
        tData.Rank = pJsonNode["rank"];
        return tData;
    }
}
