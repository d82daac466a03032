/*
 * Sends a target player ID under code 18003 and parses the reply into an object that keeps only
 * the returned targetId.
 */
using UnityEngine;
using SimpleJSON;

public class FriendApplyData : BaseData
{
	public long mTargetId;
	public static void RequestReplyApplyData(long pFriendId)
	{
		JSONClass jsonObject = new JSONClass();
		jsonObject["targetId"] = pFriendId;
		NetworkManager.Instance.sendData(18003, jsonObject);
	}

	public static FriendApplyData ParseData(JSONNode pJsonNode)
	{
		FriendApplyData tData = new FriendApplyData();
		tData.mTargetId = pJsonNode["targetId"];
		return tData;
	}
}
