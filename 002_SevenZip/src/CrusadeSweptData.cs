/*
 * Requests a crusade sweep and turns the reply's experience, gold and extra gold into a list of
 * ResourceData rewards.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrusadeSweptData : BaseData
{
    public int playerExp;
    public int gold;
    public int extraGold;
    
    public static void requestCrusadeSweptData()
    {
        SimpleJSON.JSONClass tJsonNode = new SimpleJSON.JSONClass();
        // Sends an empty JSON object rather than null.
        Singleton<NetworkManager>.Instance.sendData(CMDs.CRUSADE_SWEPT, tJsonNode);
    }
    
    public static CrusadeSweptData parseCrusadeSweptData(SimpleJSON.JSONNode pJsonNode)
    {
        CrusadeSweptData tData = new CrusadeSweptData();
        tData.playerExp = pJsonNode["playerExp"];
        tData.gold = pJsonNode["golden"];
        tData.extraGold = pJsonNode["extraGold"];
        return tData;
    }

    /// <summary>
    /// Builds reward entries in the order exp, gold, extra gold and skips any value that is zero or
    /// negative. Gold and extra gold stay two separate Gold entries: exp 0, gold 500 and extraGold
    /// 100 give [Gold 500, Gold 100].
    /// </summary>
    public List<ResourceData> changeToRewards()
    {
        List<ResourceData> tRewards = new List<ResourceData>();

        if (playerExp > 0)
        {
            ResourceData tData = new ResourceData();
            tData.Type = ResourceType.PlayerExp;
            tData.Value1 = playerExp;
            tRewards.Add(tData);
        }

        if (gold > 0)
        {
            ResourceData tData = new ResourceData();
            tData.Type = ResourceType.Gold;
            tData.Value1 = gold;
            tRewards.Add(tData);
        }

        if (extraGold > 0)
        {
            ResourceData tData = new ResourceData();
            tData.Type = ResourceType.Gold;
            tData.Value1 = extraGold;
            tRewards.Add(tData);
        }

        return tRewards;
    }
}
