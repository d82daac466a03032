/*
 * Sends a target player ID through NetworkManager.sendData with code 18005 and turns the reply
 * into an object holding the targetId it returns.
 */
using UnityEngine;
using SimpleJSON;

public class FriendAgreeData : BaseData
{
	public long TargetID;
	public static void RequestData(long pTargetId)
	{
		JSONClass jsonObject = new JSONClass();
        jsonObject["targetId"] = pTargetId;
        NetworkManager.Instance.sendData(18005, jsonObject);
	}

	public static FriendAgreeData ParseData(JSONNode pJsonNode)
	{
		FriendAgreeData tData = new FriendAgreeData();
		tData.TargetID = pJsonNode["targetId"];
		return tData;	
	}

}
