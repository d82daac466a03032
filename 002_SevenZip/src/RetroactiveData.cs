/*
 * Parses the reply to retroactive sign-in request 9003 into three parts: the updated sign state
 * through OpenSignData.ParseOpenSignData, the diamond balance, and each earnResourceList entry as
 * a ResourceData, in order.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class RetroactiveData : BaseData
{
    public long NowDiamond;
    public List<ResourceData> GetResourceList;
    public OpenSignData OpenSignData;
    public static void RequestRetroactiveData()
    {
        NetworkManager.Instance.sendData(9003, null);
    }

    public static RetroactiveData ParseSignData(JSONNode tJsonNode)
    {
        RetroactiveData newData = new RetroactiveData();
        newData.GetResourceList = new List<ResourceData>();
        // The whole reply node is passed in, because the sign parser reads the nested signData
        // object itself.
        newData.OpenSignData = global::OpenSignData.ParseOpenSignData(tJsonNode);
        JSONArray itemArray = (JSONArray)(tJsonNode["earnResourceList"] );
        newData.NowDiamond =tJsonNode["diamond"].AsLong;
        foreach (JSONNode node in itemArray)
        {
            ResourceData newItem = ResourceData.ParseJson(node);
            newData.GetResourceList.Add(newItem);
        }
        
        return newData;
    }
}
