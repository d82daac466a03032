/*
 * Sends a friend ID and a list of item IDs under code 18206, encoding the IDs with
 * JSONArray.FromIntArry, and parses the reply's costResourceList into ResourceData entries.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class FriendSendItemData : BaseData
{
	public List<ResourceData> costResourceDataList;
	public static void RequestData(long pFriendId, List<int> pItems )
	{
		JSONClass jsonObject = new JSONClass();
        jsonObject["targetId"] = pFriendId;
        // pItems must be non-null for ToArray; its order is kept in the array sent.
        jsonObject["itemIds"] = JSONArray.FromIntArry(pItems.ToArray());
        NetworkManager.Instance.sendData(18206, jsonObject);
	}

	public static FriendSendItemData ParseData(JSONNode pJsonNode)
	{
		FriendSendItemData tData = new FriendSendItemData();
		tData.costResourceDataList = new List<ResourceData>();
		JSONArray qu2 = (pJsonNode["costResourceList"] as JSONArray);
        foreach (JSONNode jn in qu2)
        {
			tData.costResourceDataList.Add(ResourceData.ParseJson(jn));
        }

		return tData;

	}

}
