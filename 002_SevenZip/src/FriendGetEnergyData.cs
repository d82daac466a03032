/*
 * Sends a friend ID under code 18201 and parses the reply into the returned targetId plus the tiLi
 * value, which is stored as NowEnergy.
 */
using UnityEngine;
using SimpleJSON;

public class FriendGetEnergyData : BaseData
{
	public long mTargetId;
	public int NowEnergy;
	public static void RequestData(long pFriendId)
	{
        JSONClass jsonObject = new JSONClass();
        jsonObject["targetId"] = pFriendId;
        NetworkManager.Instance.sendData(18201, jsonObject);
	}

	public static FriendGetEnergyData ParseData(JSONNode pJsonNode)
	{
		FriendGetEnergyData tData = new FriendGetEnergyData();
		tData.mTargetId = pJsonNode["targetId"];
		tData.NowEnergy = pJsonNode["tiLi"];
		return tData;
	}

}
