/*
 * Requests another player's wish list by target ID under code 18205 and parses presentWishCount
 * and the itemIds array into PresentCount and ClaimList.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class FriendViewFriendClaimData : BaseData
{
	public List<int> ClaimList;
    public int PresentCount;

	public static void RequestData(long pTargetId)
	{
		JSONClass jsonObject = new JSONClass();
        jsonObject["targetId"] = pTargetId;
        NetworkManager.Instance.sendData(18205, jsonObject);
	}

	public static FriendViewFriendClaimData ParseData(JSONNode pJsonNode)
	{
		FriendViewFriendClaimData tData = new FriendViewFriendClaimData();
		tData.ClaimList = new List<int>();

        tData.PresentCount = pJsonNode["presentWishCount"];

		int[] ClaimItems = pJsonNode["itemIds"];
		
		// Replaces the empty list from above with the returned item IDs, in server order.
		tData.ClaimList = new List<int>(ClaimItems);
		return tData;
	}

}
