/*
 * Requests the player's own wish state under code 18203 with no payload and parses
 * receiveWishCount and the itemIds array into ReceiveTime and ClaimList, keeping the server's item
 * order.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class FriendViewClaimData : BaseData
{
	public List<int> ClaimList;
    //领取次数
    public int ReceiveTime;

	public static void RequestData()
	{
		NetworkManager.Instance.sendData(18203, null);
	}

	public static FriendViewClaimData ParseData(JSONNode pJsonNode)
	{
		FriendViewClaimData tData = new FriendViewClaimData();
		tData.ClaimList = new List<int>();

        tData.ReceiveTime = pJsonNode["receiveWishCount"];

		int[] ClaimItems = pJsonNode["itemIds"];
		
		tData.ClaimList = new List<int>(ClaimItems);
		return tData;
	}

}
