/*
 * Sends the chosen item IDs under code 18204 and parses the reply into receiveWishCount and the
 * itemIds list the server returns.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class FriendSetClaimData : BaseData
{
	//志愿列表
	public List<int> ClaimList;
    //领取次数
    public int ReceiveTime;

	//快速要求领取物品
	public static void RequestData(List<int> pItemList)
	{
		JSONClass jsonObject = new JSONClass();

        jsonObject["itemIds"] = JSONArray.FromIntArry(pItemList.ToArray());
        NetworkManager.Instance.sendData(18204, jsonObject);
	}

	//快速要求领取物品
	public static FriendSetClaimData ParseData(JSONNode pJsonNode)
	{
		FriendSetClaimData tData = new FriendSetClaimData();
		tData.ClaimList = new List<int>();

        tData.ReceiveTime = pJsonNode["receiveWishCount"];

		int[] ClaimItems = pJsonNode["itemIds"];
		
		// Replaces the empty list created above with a list built from the itemIds array.
		tData.ClaimList = new List<int>(ClaimItems);
		return tData;
	}

}
