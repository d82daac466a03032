/*
 * Sends a target ID and message text under code 18102; the reply parser reads no fields and
 * returns an empty object.
 */
using UnityEngine;
using SimpleJSON;

public class FriendSendMsgData : BaseData
{
	public static void RequestData(long pTargetId, string pMsg)
	{
		JSONClass jsonObject = new JSONClass();
        jsonObject["targetId"] = pTargetId;
        jsonObject["message"] = pMsg;
        NetworkManager.Instance.sendData(18102, jsonObject);
	}

	public static FriendSendMsgData ParseData(JSONNode pJsonNode)
	{
		FriendSendMsgData tData = new FriendSendMsgData();
		return tData;
	}
}
