/*
 * Parses the reply to sign-in request 9002 into two parts: the updated sign state, read from the
 * same node with OpenSignData.ParseOpenSignData, and the earned resources, one ResourceData per
 * earnResourceList entry, in order.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
public class SignData : BaseData
{
    public List<ResourceData> GetResourceList;
    public OpenSignData OpenSignData;
	public static void RequestSignData()
	{

		NetworkManager.Instance.sendData(9002,null);
	}
	



    public static SignData ParseSignData(JSONNode tJsonNode)
    {
        SignData newData = new SignData();
        newData.GetResourceList = new List<ResourceData>();
        newData.OpenSignData =global::OpenSignData.ParseOpenSignData(tJsonNode);
        JSONArray itemArray = (tJsonNode["earnResourceList"] as JSONArray);
        foreach (JSONNode node in itemArray)
        {
            ResourceData newItem = ResourceData.ParseJson(node);
            newData.GetResourceList.Add(newItem);
        }

        return newData;
	}
}
