/*
 * Asks the server to revive one crusade hero and parses which hero was revived and which items it
 * cost.
 */
using UnityEngine;
using System.Collections.Generic;

public class CrusadeResurgeData : BaseData
{
    public int resurgeHeroID;
    public List<ResourceData> consumedItems;
    
    public static void requestCrusadeResurgeData(int pHeroID)
    {
        SimpleJSON.JSONClass tJsonNode = new SimpleJSON.JSONClass();
        tJsonNode["heroId"] = pHeroID;
        Singleton<NetworkManager>.Instance.sendData(CMDs.CRUSADE_RESURGE, tJsonNode);
    }
    
    public static CrusadeResurgeData parseCrusadeResurgeData(SimpleJSON.JSONNode pJsonNode)
    {
        CrusadeResurgeData tData = new CrusadeResurgeData();
        tData.resurgeHeroID = pJsonNode["heroId"];

        // Each cost entry becomes a ResourceData with Value1 holding the item id and Value2 the
        // count; Type keeps its default.
        tData.consumedItems = new List<ResourceData>();
        SimpleJSON.JSONArray tResourceArray = (SimpleJSON.JSONArray)pJsonNode["costItemList"];
        foreach (SimpleJSON.JSONNode tResourceJson in tResourceArray)
        {
            ResourceData tResource = new ResourceData();
            tResource.Value1 = tResourceJson["itemId"];
            tResource.Value2 = tResourceJson["itemCount"];
            tData.consumedItems.Add(tResource);
        }

        return tData;
    }
}
