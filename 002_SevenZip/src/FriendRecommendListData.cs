/*
 * Requests recommended players under code 18001, parses searchDataList, drops entries whose State
 * is 2 and sorts the rest by ascending State.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
using System;

public class FriendRecommendListData : BaseData
{
	public List<BaseFriendData> recommendList;

	public static void RequestRecommendList()
	{
		NetworkManager.Instance.sendData(18001, null);
	}

	public static FriendRecommendListData ParseData(JSONNode pJsonNode)
	{
		FriendRecommendListData tData = new FriendRecommendListData();
		tData.recommendList = new List<BaseFriendData>();

		JSONArray qu = (pJsonNode["searchDataList"] as JSONArray);
        foreach (JSONNode jn in qu)
        {
			BaseFriendData bd = BaseFriendData.ParseData(jn);
			if (bd.State!=2)
			{
				tData.recommendList.Add(bd);
			}
        }

		// List.Sort is not stable, so players with equal State may change their relative order;
		// for example States 1, 0, 1 become 0, 1, 1.
		tData.recommendList.Sort((BaseFriendData left ,BaseFriendData right)=>{
			  if (left.State < right.State)
             {
                 return -1;
             }
             else if (left.State > right.State)
             {
                 return 1;
             }
             else
             {
                 return 0;
             }
		});


		return tData;		
	}


}
