/*
 * Sends one friend ID under code 18200 and parses the reply into an object holding the targetId
 * the server returns; no other reply fields are read.
 */
using UnityEngine;
using SimpleJSON;

//  单次赠送体力返回数据
public class FriendGiveEnergyData : BaseData
{
	//受赠者ID
	public long mTargetId;

  	//单次赠送体力数据请求
  	public static void RequestFriendGiveData(long pFriendId)
  	{
        JSONClass jsonObject = new JSONClass();
        jsonObject["targetId"] = pFriendId;
        NetworkManager.Instance.sendData(18200, jsonObject);
  	}

  	//解析单次赠送体力数据
  	public static FriendGiveEnergyData ParseFriendGiveData(JSONNode pJsonNode)
  	{
  		FriendGiveEnergyData tData = new FriendGiveEnergyData();
  		tData.mTargetId = pJsonNode["targetId"]; 
  		return  tData;
  	}

}
