/*
 * Handles a single sweep. The request has no body and uses code 13005. Its parser reads the same
 * fields as the sweep-all reply: waves, remaining challenges, item count, and earned and spent
 * resources. InfiniteRoadCheckData.UpdateDataBySweepOnce writes those counts into the stored check
 * data, shifting the wave by one.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 无尽之路单次扫荡数据
/// </summary>
public class InfiniteRoadSweptOnceData : BaseData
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

    public static void requestInfiniteRoadSweptOnce()
    {
        Singleton<NetworkManager>.Instance.sendData(13005, null);
    }

    public static InfiniteRoadSweptOnceData ParseData(SimpleJSON.JSONNode pJsonNode)
    {
        InfiniteRoadSweptOnceData data = new InfiniteRoadSweptOnceData();
        data.EarnResourceList = new List<ResourceData>();
        data.CostResourceList = new List<ResourceData>();
        // The raw wave is kept here. The one-wave shift happens only when the check data is
        // updated.
        data.CurrentWave = pJsonNode["wave"];
        data.SweepWave = pJsonNode["sweepWave"];
        data.ChallengeCount = pJsonNode["endlessCount"];

        data.ItemCount = pJsonNode["itemCount"];

        // The resource lists are created before this loop, so an empty earn or cost array leaves
        // an empty list, not null.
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


    public static InfiniteRoadSweptOnceData getCurrent()
    {
        return Singleton<DataManager>.Instance.getData<InfiniteRoadSweptOnceData>();
    }
    
}
