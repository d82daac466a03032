/*
 * Sends a target player ID under code 18007 and parses the reply into an object holding the
 * targetId the server returns.
 */
using UnityEngine;
using SimpleJSON;

public class FriendDeleteData : BaseData
{
	public long targetId;
	public static void RequestData(long pFriendId)
	{
        JSONClass jsonObject = new JSONClass();
        jsonObject["targetId"] = pFriendId;
        NetworkManager.Instance.sendData(18007, jsonObject);
	}

	public static FriendDeleteData ParseData(JSONNode pJsonNode)
	{
		FriendDeleteData tData = new FriendDeleteData();
		tData.targetId = pJsonNode["targetId"];
		return tData;
	}

}
