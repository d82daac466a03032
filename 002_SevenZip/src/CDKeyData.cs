/*
 * Sends a redemption code and channel under message 9000, and parses the reply's earnResourceList
 * into ResourceData entries, one per array element, in order.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class CDKeyData : BaseData
{
    public List<ResourceData> earnResourceList;
    
    public static void RequestCDKeyData(string cdKey,string pChannel)
    {
        // Both values are sent as string fields.
        JSONClass AAA=new JSONClass();
        AAA["cdkey"]=cdKey;
        AAA["channel"]=pChannel;
        NetworkManager.Instance.sendData(9000, AAA);
    }

    public static CDKeyData ParseCDKeyData(JSONNode tJsonNode)
    {
        CDKeyData newData = new CDKeyData();
        newData.earnResourceList = new List<ResourceData>();
        JSONArray itemArray = (tJsonNode["earnResourceList"] as JSONArray);
        foreach (JSONNode node in itemArray)
        {
            ResourceData newItem = ResourceData.ParseJson(node);
            newData.earnResourceList.Add(newItem);
        }
        return newData;
    }
}
