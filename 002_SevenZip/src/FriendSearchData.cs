/*
 * Sends a name under the targetName key with code 18002 and turns every entry of the reply's
 * searchDataList into a BaseFriendData, keeping server order.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class FriendSearchData : BaseData
{
	public List<BaseFriendData> resultData;

	public static void RequestSearchData(string tName)
	{
		JSONClass jsonObject = new JSONClass();
        jsonObject["targetName"] = tName;
        NetworkManager.Instance.sendData(18002, jsonObject);
	}

	public static FriendSearchData ParseData(JSONNode pJsonNode)
	{
		FriendSearchData tData = new FriendSearchData();
		tData.resultData = new List<BaseFriendData>();
		// No State filter is applied here, unlike the recommendation list.
		JSONArray qu = (pJsonNode["searchDataList"] as JSONArray);
        foreach (JSONNode jn in qu)
        {
			tData.resultData.Add(BaseFriendData.ParseData(jn));
        }

		return tData;		
	}
}
