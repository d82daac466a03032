/*
 * Sends a shop event ID with code 3015 to request a hidden reward, and parses the earned resources
 * in the reply into bag items.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// 获得的额外物品
/// </summary>
public class HiddenRewardData : BaseData
{
	public List<BagItemData> EarnItemList;
	
	public HiddenRewardData ()
	{
		
	}
	
	public static void requestHiddenReward(int id)
	{
		JSONClass tJson = new JSONClass ();
		
		tJson["shopEventId"] = id;
		
		Singleton<NetworkManager>.Instance.sendData (3015, tJson);
	}
	
	public static HiddenRewardData parseBuyItemData(JSONNode pJsonNode)
	{
		HiddenRewardData tData = new HiddenRewardData();
		
		tData.EarnItemList = new List<BagItemData>();
		
		JSONArray tEarnResourceArray = pJsonNode["earnResourceList"] as JSONArray;
		foreach (JSONNode tEarnItem in tEarnResourceArray)
		{
			BagItemData tItemData = new BagItemData();
			
			// value1 becomes the item ID and value2 the count; the entry's type is not checked, so
			// every resource is treated as a bag item.
			tItemData.itemId = (int)tEarnItem["value1"];
			tItemData.itemCount = (int)tEarnItem["value2"];
			
			tData.EarnItemList.Add(tItemData);
		}
		
		return tData;
	}
}
