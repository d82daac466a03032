/*
 * Sends a target player ID under code 18006 and parses the reply into an object holding the
 * returned targetId.
 */
using UnityEngine;
using SimpleJSON;

public class FriendRefuseData : BaseData
{
	public long TargetID;
	public static void RequestData(long pTargetId)
	{
		JSONClass jsonObject = new JSONClass();
        jsonObject["targetId"] = pTargetId;
        NetworkManager.Instance.sendData(18006, jsonObject);
	}

	public static FriendRefuseData ParseData(JSONNode pJsonNode)
	{
		FriendRefuseData tData = new FriendRefuseData();
		tData.TargetID = pJsonNode["targetId"];
		return tData;	
	}

}
