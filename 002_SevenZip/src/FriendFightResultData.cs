/*
 * Reports a fight outcome under code 18301 as targetId, win and star values; the reply parser
 * reads no fields and returns an empty object.
 */
using UnityEngine;

public class FriendFightResultData : BaseData
{
	public static void RequestData(long pTargetId, int pWin, int pStar)
	{
		SimpleJSON.JSONClass jsonObject = new SimpleJSON.JSONClass();
		jsonObject["targetId"] = pTargetId;
		jsonObject["win"] = pWin;
		jsonObject["star"] = pStar;
		NetworkManager.Instance.sendData(18301, jsonObject);
	}

	public static FriendFightResultData ParseData(SimpleJSON.JSONNode pJsonNode)
	{
		FriendFightResultData tData = new FriendFightResultData();

		return tData;
	}

}
