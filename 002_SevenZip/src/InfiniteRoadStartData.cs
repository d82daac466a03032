/*
 * Sends the request to start an endless-road wave and parses the reply: wave, random seed, whether
 * power suffices, total and needed power, and up to five chest preview lists. Parsing ends by
 * copying the wave into the stored InfiniteRoadCheckData, so the parse itself updates shared
 * state.
 */
using System.Collections.Generic;
using UnityEngine;

public class InfiniteRoadStartData : BaseData
{
    public int currentWave;

    public int randomSeed;

    /// <summary>
    /// 是否有足够战力
    /// </summary>
    public bool ableToFight;

    /// <summary>
    /// 英雄总战力
    /// </summary>
    public int totalBP;

    /// <summary>
    /// 本波所需战力
    /// </summary>
    public int needBP;

    /// <summary>
    /// 宝箱预览物品
    /// </summary>
    public List<ResourceData> dropItems1;

    /// <summary>
    /// dropItems2 through dropItems5 follow the same rule as dropItems1: a list is left null, not
    /// empty, when its dropList key in the reply is not a JSON array.
    /// </summary>
    public List<ResourceData> dropItems2;


    public List<ResourceData> dropItems3;

    public List<ResourceData> dropItems4;

    public List<ResourceData> dropItems5;
  
    public static void requestInfiniteRoadStartData()
    {
        Singleton<NetworkManager>.Instance.sendData(13002, null);
    }

    public static InfiniteRoadStartData parseInfiniteRoadStartData(SimpleJSON.JSONNode pJsonNode)
    {
        InfiniteRoadStartData data = new InfiniteRoadStartData();

        data.currentWave = pJsonNode["curWave"];
        data.randomSeed = pJsonNode["randSeed"];
        // Only 1 marks the player as able to fight.
        data.ableToFight = (int)pJsonNode["satisify"] == 1 ? true : false;
        data.totalBP = pJsonNode["totalBattlePower"];
        data.needBP = pJsonNode["needBattlePower"];

        // The type check keeps a missing or non-array key from being cast, so callers must handle
        // null preview lists.
        if (pJsonNode["dropList1"] is SimpleJSON.JSONArray)
        {
            SimpleJSON.JSONArray arr1 = (SimpleJSON.JSONArray)pJsonNode["dropList1"];
            data.dropItems1 = new List<ResourceData>();

            foreach (SimpleJSON.JSONNode node in arr1)
            {
                data.dropItems1.Add(ResourceData.ParseJson(node));
            }
        }

        if (pJsonNode["dropList2"] is SimpleJSON.JSONArray)
        {
            SimpleJSON.JSONArray arr2 = (SimpleJSON.JSONArray)pJsonNode["dropList2"];
            data.dropItems2 = new List<ResourceData>();

            foreach (SimpleJSON.JSONNode node in arr2)
            {
                data.dropItems2.Add(ResourceData.ParseJson(node));
            }
        }



        if (pJsonNode["dropList3"] is SimpleJSON.JSONArray)
        {
            SimpleJSON.JSONArray arr3 = (SimpleJSON.JSONArray)pJsonNode["dropList3"];
            data.dropItems3 = new List<ResourceData>();

            foreach (SimpleJSON.JSONNode node in arr3)
            {
                data.dropItems3.Add(ResourceData.ParseJson(node));
            }
        }
        if (pJsonNode["dropList4"] is SimpleJSON.JSONArray)
        {
            SimpleJSON.JSONArray arr4 = (SimpleJSON.JSONArray)pJsonNode["dropList4"];
            data.dropItems4 = new List<ResourceData>();

            foreach (SimpleJSON.JSONNode node in arr4)
            {
                data.dropItems4.Add(ResourceData.ParseJson(node));
            }
        }
        if (pJsonNode["dropList5"] is SimpleJSON.JSONArray)
        {
            SimpleJSON.JSONArray arr5 = (SimpleJSON.JSONArray)pJsonNode["dropList5"];
            data.dropItems5 = new List<ResourceData>();

            foreach (SimpleJSON.JSONNode node in arr5)
            {
                data.dropItems5.Add(ResourceData.ParseJson(node));
            }
        }
        
        // Requires an InfiniteRoadCheckData to be stored already, because UpdateDataByStartData
        // writes to it directly.
        InfiniteRoadCheckData.UpdateDataByStartData(data);

        return data;
    }
}
