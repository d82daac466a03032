/*
 * Sends a request with no payload under code 18202 and copies the reply's two ID arrays,
 * receiveIdList and presentIdList, into separate lists of player IDs.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class FriendAllGetGiveData : BaseData
{
	public List<long> ReceiveIdList;
	public List<long> PresendIdList;
	public static void RequestData()
	{
		NetworkManager.Instance.sendData(18202, null);
	}

	public static FriendAllGetGiveData ParseData(JSONNode pJsonNode)
	{
		FriendAllGetGiveData tData = new FriendAllGetGiveData();
		long[] qu = pJsonNode["receiveIdList"];
		tData.ReceiveIdList = new List<long>(qu);
		long[] qu2 = pJsonNode["presentIdList"];
		tData.PresendIdList = new List<long>(qu2);
		return tData;		
	}



}
