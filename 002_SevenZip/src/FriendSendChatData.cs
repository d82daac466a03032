/*
 * Sends a chat message with a target ID under code 18008 and parses the reply's chatDataList into
 * FriendChatData entries, using the same parser as the chat view.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class FriendSendChatData : BaseData
{
	public List<FriendChatData> mChatDataList;
	public static void RequestData(long pTargetId, string pContent)
	{
        JSONClass jsonObject = new JSONClass();
        jsonObject["targetId"] = pTargetId;
        jsonObject["message"] = pContent;
        NetworkManager.Instance.sendData(18008, jsonObject);
	}

	public static FriendSendChatData ParseData(JSONNode pJsonNode)
	{
		FriendSendChatData tData = new FriendSendChatData();
		tData.mChatDataList = new List<FriendChatData>();
		// Entries keep server order; nothing here sorts them by time.
		JSONArray qu = (pJsonNode["chatDataList"] as JSONArray);
        foreach (JSONNode jn in qu)
        {
			tData.mChatDataList.Add(FriendChatData.ParseData(jn));
        }
		return tData;
	}

}
