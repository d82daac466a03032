/*
 * Sends the sweep-all request with no body and parses the reply into waves, remaining challenge
 * count, item count, and earned and spent resources. getCurrent returns the instance DataManager
 * stores. InfiniteRoadCheckData.UpdateDataBySweepAll copies the counts into the check data, adding
 * one to the wave.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 无尽之路全部扫荡数据
/// </summary>
public class InfiniteRoadSweptAllData : BaseData
{
    public int CurrentWave;
    public int SweepWave;
    /// <summary>
    /// 剩余次数
    /// </summary>
    public int ChallengeCount;
    public int ItemCount;
    public List<ResourceData> EarnResourceList;
    public List<ResourceData> CostResourceList;

    public static void requestInfiniteRoadSweptAll()
    {
        Singleton<NetworkManager>.Instance.sendData(13006, null);
    }

    public static InfiniteRoadSweptAllData ParseData(SimpleJSON.JSONNode pJsonNode)
    {
        InfiniteRoadSweptAllData data = new InfiniteRoadSweptAllData();
        data.EarnResourceList = new List<ResourceData>();
        data.CostResourceList = new List<ResourceData>();
        // Stored as the server sent it. The one-wave offset is applied only when the check data is
        // updated.
        data.CurrentWave = pJsonNode["wave"];
        data.SweepWave = pJsonNode["sweepWave"];
        data.ChallengeCount = pJsonNode["endlessCount"];
        
        data.ItemCount = pJsonNode["itemCount"];

        // Both lists exist before parsing, so empty reply arrays yield empty lists rather than
        // null.
        SimpleJSON.JSONArray arr1 = pJsonNode["earnResourceList"] as SimpleJSON.JSONArray;
        foreach (SimpleJSON.JSONNode node in arr1)
        {
            data.EarnResourceList.Add(ResourceData.ParseJson(node));
        }

        SimpleJSON.JSONArray arr2 = pJsonNode["costResourceList"] as SimpleJSON.JSONArray;

        foreach (SimpleJSON.JSONNode node in arr2)
        {
            data.CostResourceList.Add(ResourceData.ParseJson(node));
        }

        return data;
    }


    public static InfiniteRoadSweptAllData getCurrent()
    {
        return Singleton<DataManager>.Instance.getData<InfiniteRoadSweptAllData>();
    }
    
}
