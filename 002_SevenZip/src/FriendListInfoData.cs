/*
 * Parses the friend-list reply to request 18000 into three counters plus a list of FriendData,
 * each wrapping a BaseFriendData built from the same JSON node. GetCurrent and bIsMyFriend read
 * the instance stored in DataManager rather than sending anything. FriendData adds per-friend
 * fields (leave time, present flags, message flag) on top of the shared player fields that
 * BaseFriendData also parses for the application, search and recommendation lists.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class FriendListInfoData : BaseData
{
	// 玩家的友情点数
	public int FriendshipPoints;
	//已经赠送的好友个数
	public int presentTiliCount;
	//可领取的好友个数
	public int receiveTiliCount;

	public List<FriendData> mFriendList;
	
	public static void RequestFriendListData()
	{
		NetworkManager.Instance.sendData(18000, null);
	}

	public static FriendListInfoData ParseFriendListData(JSONNode pJsonNode)
	{
		FriendListInfoData tData = new FriendListInfoData();
		tData.mFriendList = new List<FriendData>();

		tData.FriendshipPoints = pJsonNode["friendshipPoint"];
		tData.presentTiliCount = pJsonNode["presentTiliCount"];
		tData.receiveTiliCount = pJsonNode["receiveTiliCount"];

		JSONArray qu = (pJsonNode["friendDataList"] as JSONArray);
        foreach (JSONNode jn in qu)
        {
			tData.mFriendList.Add(FriendData.ParseData(jn));
        }
		return tData;		
	}

	public static FriendListInfoData GetCurrent()
	{
		FriendListInfoData tData = Singleton<DataManager>.Instance.getData<FriendListInfoData>();

		return tData;
	}

    /// <summary>
    /// Returns false when no friend list is stored; otherwise scans for a friend whose FriendId
    /// matches and stops at the first hit.
    /// </summary>
    public static bool bIsMyFriend(long tTargetId)
    {
        bool tResult = false;
        FriendListInfoData tData = Singleton<DataManager>.Instance.getData<FriendListInfoData>();
        if (tData != null)
        {

            foreach (var tFriend in tData.mFriendList)
            {
                if (tFriend.BaseData.FriendId == tTargetId)
                {
                    tResult = true;
                    break;
                }
            }
        }

        return tResult;
    }
}

public class FriendData
{
	public BaseFriendData BaseData;
	public long LastOnlineTime;
	
	public int Present; //赠送
	public int BePresent; //被赠送
	public int HasMsg;
	public static FriendData ParseData(JSONNode pJsonNode)
	{
		FriendData tData = new FriendData();
		// The same node supplies both the base player fields and the extra fields below, so one
		// JSON object carries both sets of keys.
		tData.BaseData = BaseFriendData.ParseData(pJsonNode);
		tData.LastOnlineTime = pJsonNode["leaveTime"];


		tData.Present = pJsonNode["present"];
		tData.BePresent = pJsonNode["bePresent"];
		tData.HasMsg = pJsonNode["hasMsg"];
		return tData;
	}
}

public class BaseFriendData
{
	//好友ID
	public long FriendId;
	//昵称
	public string Name;
	//等级
	public int Level;
	public string Avatar;
	//VIP等级
	public int VIPLevel;
	//综合战力
	public int Combat;
	//在线状态
	public int State;

	/// <summary>
	/// Maps the server's player-prefixed keys onto shorter field names; no key is checked for
	/// presence.
	/// </summary>
	public static BaseFriendData ParseData(JSONNode pJsonNode)
	{
		BaseFriendData tData = new BaseFriendData();
		tData.FriendId = pJsonNode["playerId"];
		tData.Name = pJsonNode["playerName"];
		tData.Level = pJsonNode["playerLevel"];
		tData.Avatar = pJsonNode["playerAvatar"];
		tData.VIPLevel = pJsonNode["vipLevel"];
		tData.Combat = pJsonNode["battlePower"];
		tData.State = pJsonNode["state"];
		return tData;		
	}
}
