/*
 * Requests a conversation with one friend under code 18100; the reply carries a friendInfoData
 * object, parsed through FriendData, and a chatDataList whose entries become FriendChatData
 * records of sender ID, time and text. FriendChatData is also used by the send-chat reply parser.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class FriendViewChatData : BaseData
{
	public FriendData mFriendData;
	public List<FriendChatData> mChatDataList;
	public static void RequestData(long pTargetId)
	{
		JSONClass jsonObject = new JSONClass();
        jsonObject["targetId"] = pTargetId;
        NetworkManager.Instance.sendData(18100, jsonObject);
	}

	public static FriendViewChatData ParseData(JSONNode pJsonNode)
	{
		FriendViewChatData tData = new FriendViewChatData();
		tData.mFriendData = FriendData.ParseData(pJsonNode["friendInfoData"]);
		tData.mChatDataList = new List<FriendChatData>();
		JSONArray qu = (pJsonNode["chatDataList"] as JSONArray);
        foreach (JSONNode jn in qu)
        {
			tData.mChatDataList.Add(FriendChatData.ParseData(jn));
        }
		return tData;		
	}

}

public class FriendChatData
{
	public long PlayerId;
    public long Time;
    public string Message;
	public static FriendChatData ParseData(JSONNode pJsonNode)
	{
		FriendChatData tData = new FriendChatData(); 
		tData.PlayerId = pJsonNode["playerId"];
		// Kept as the raw long from the server; no conversion to a date happens here.
		tData.Time = pJsonNode["time"];
		tData.Message = pJsonNode["message"];
		return tData;
	}
}
