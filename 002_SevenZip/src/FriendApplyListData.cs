/*
 * Requests pending friend applications under code 18004 and parses each entry with
 * BaseFriendData.ParseData. Two helpers read the instance stored in DataManager: one counts
 * applicants, the other removes one by player ID, editing the stored list in place.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class FriendApplyListData : BaseData
{
	public List<BaseFriendData> mFriendList;
	public static void RequestFriendListData()
	{
		NetworkManager.Instance.sendData(18004, null);
	}

	public static FriendApplyListData ParseFriendListData(JSONNode pJsonNode)
	{
		FriendApplyListData tData = new FriendApplyListData();
		tData.mFriendList = new List<BaseFriendData>();
		JSONArray qu = (pJsonNode["applyDataList"] as JSONArray);
        foreach (JSONNode jn in qu)
        {
			tData.mFriendList.Add(BaseFriendData.ParseData(jn));
        }
		return tData;
	}

	/// <summary>
	/// Yields 0 until an application list has been stored in DataManager.
	/// </summary>
	public static int GetApplyCount()
	{
		int tCount = 0;

		FriendApplyListData tApplyData = Singleton<DataManager>.Instance.getData<FriendApplyListData>();
		if (tApplyData != null)
		{
			tCount = tApplyData.mFriendList.Count;
		}

		return tCount;
	}

	public static List<BaseFriendData> RemoveDataByID( long tTargetId)
	{
		FriendApplyListData tApplyData = Singleton<DataManager>.Instance.getData<FriendApplyListData>();
		if (tApplyData != null)
		{
			// -1 means not found; the loop stops at the first matching FriendId, so later
			// duplicates stay in the list.
			int Position = -1;
			for (int i=0; i<tApplyData.mFriendList.Count; ++i) {
				if (tApplyData.mFriendList[i].FriendId == tTargetId)
				{
					Position = i;
					break;
				}
			}

			if (Position >= 0)
			{
				tApplyData.mFriendList.RemoveAt(Position);
			}
		}
		return tApplyData.mFriendList;
	}

}
