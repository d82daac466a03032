/*
 * Builds request messages for the boss battle feature and turns server reply nodes into typed
 * snapshots. Each request method packs its arguments, if any, into a JSONClass and sends it under
 * its own message id through NetworkManager. The parse methods read a reply node field by field,
 * and getCurrent returns whatever instance DataManager holds for that type. PlayerHarm is shared
 * by the check and result snapshots: both parse the same harm rank array and sort it with
 * comparePlayer so the largest total harm comes first. End, open and refresh only send requests
 * and carry no fields.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

/// <summary>
/// Snapshot of the boss panel: the opened bosses by slot, the boss in progress with its HP, time
/// and harm ranking, and the lock and cooldown state.
/// </summary>
public class BossBattleCheckData : BaseData
{
	/// <summary>
	/// Boss ids in slot order; a slot the reply skips holds 0.
	/// </summary>
	public List<int> openedBossIDs;
	public bool isFighting;
	public int currentBossID;
	public int currentBossHP;
	public long currentBossLeftTime;		
	public List<PlayerHarm> harmList;
	public bool isLocked;
	public long lockerID;
	public string lockerName;
	public string lockerAvatar;
	public int challengeCD;
	public int refreshSlot;
	public long refreshTime;
	
	/// <summary>
	/// Sends an empty body; nothing is read back in this method.
	/// </summary>
	public static void requestBossBattleCheckData()
	{
		JSONClass requestData = new JSONClass();
        NetworkManager.Instance.sendData(21000, requestData);
	}
	
	/// <summary>
	/// Both lists start empty rather than null, so a reply without bossIds or targetBossHarmRank
	/// still yields usable empty lists.
	/// </summary>
	public static BossBattleCheckData parseBossBattleCheckData(JSONNode pNode)
	{
		BossBattleCheckData data = new BossBattleCheckData();
		data.openedBossIDs = new List<int>();
		if(pNode["bossIds"] is JSONArray)
		{
			JSONArray bossIDArray = (JSONArray)pNode["bossIds"];
			// The array starts at the entry count and grows to fit the highest slot, so
			// slots the reply leaves out stay 0.
			int[] tempJsonIDs = new int[bossIDArray.Count];
			
			// init id;
			foreach (JSONNode jNode in bossIDArray)
			{
				int index = (int)jNode["slot"];
				// Example: entries {slot 0, bossId 5} and {slot 2, bossId 7} start a 2-length
				// array; slot 2 grows it to 3, giving [5, 0, 7]. A negative slot would throw on
				// the index.
				if(index >= tempJsonIDs.Length) System.Array.Resize(ref tempJsonIDs, index + 1);
				tempJsonIDs[index] = (int)jNode["bossId"];
			}
			
			foreach(int bossID in tempJsonIDs)
			{
				data.openedBossIDs.Add(bossID);
			}
		}		
		// A targetBoss of 0 means no fight is running; the id is still copied into currentBossID
		// either way.
		data.isFighting = (int)pNode["targetBoss"]!=0;
		data.currentBossID = (int)pNode["targetBoss"];
		data.currentBossHP = (int)pNode["targetBossBlood"];
		data.currentBossLeftTime = pNode["targetBossLeftTime"].AsLong;
		data.harmList = new List<PlayerHarm>();
		if(pNode["targetBossHarmRank"] is JSONArray)
		{
			JSONArray harmArray = (JSONArray)pNode["targetBossHarmRank"];
			foreach(JSONNode hNode in harmArray)
			{
				data.harmList.Add(PlayerHarm.parsePlayerHarm(hNode));
			}
			// Sorted so the top damage dealer comes first; List.Sort is not stable, so players
			// with equal harm can end up in any order.
			data.harmList.Sort(PlayerHarm.comparePlayer);
		}		
		// Only a lock value of exactly 1 counts as locked.
		data.isLocked = (int)pNode["lock"]==1;
		data.lockerID = pNode["lockId"].AsLong;
		data.lockerName = pNode["lockName"].Value;
		data.lockerAvatar = pNode["avatar"].Value;		
		data.challengeCD = (int)pNode["attackTime"]; //according to designer, CD use second.
		data.refreshSlot = (int)pNode["refreshSlot"];
		data.refreshTime = pNode["refreshTime"].AsLong;
		
		return data;
	}
	
	public static BossBattleCheckData getCurrent()
	{
		BossBattleCheckData data = DataManager.Instance.getData<BossBattleCheckData>();
		return data;
	}
}

public class PlayerHarm
{
	public long playerID;
	public string playerName;
	public string playerAvatar;
	public int playerLevel;
	public int attackAccount;
	public int playerTotalHarm;
	
	public static PlayerHarm parsePlayerHarm(JSONNode pNode)
	{
		PlayerHarm harm = new PlayerHarm();
		harm.playerID = pNode["id"].AsLong;
		harm.playerName = pNode["name"].Value;
		harm.playerAvatar = pNode["avatar"].Value;
		harm.playerLevel = (int)pNode["level"];
		harm.attackAccount = (int)pNode["count"];
		harm.playerTotalHarm = (int)pNode["harm"];
		return harm;
	}
	
	/// <summary>
	/// Orders by playerTotalHarm, highest first: with totals 300 and 500, comparing 300 to 500
	/// returns 1, which puts 500 ahead.
	/// </summary>
	public static int comparePlayer(PlayerHarm xPH, PlayerHarm yPH)
	{
		if(xPH.playerTotalHarm < yPH.playerTotalHarm)
		{
			return 1;
		}
		else if(xPH.playerTotalHarm > yPH.playerTotalHarm)
		{
			return -1;
		}
		else
		{
			return 0;
		}
	}
}

public class BossBattleClearCDData : BaseData
{
	public bool isSuccess;
	public long leftDiamond;
	
	public static void requestBossBattleClearCDData()
	{		
		JSONClass sendData = new JSONClass();
        NetworkManager.Instance.sendData(21005, sendData);
	}
	
	/// <summary>
	/// isSuccess needs success to equal exactly 1; leftDiamond is the diamond balance the reply
	/// reports.
	/// </summary>
	public static BossBattleClearCDData parseBossBattleClearCDData(JSONNode pNode)
	{
		BossBattleClearCDData data = new BossBattleClearCDData();
		data.isSuccess = (int)pNode["success"]==1;
		data.leftDiamond = pNode["diamond"].AsLong;
		return data;
	}
}

public class BossBattleEndData : BaseData
{
	/// <summary>
	/// Sends the total harm for the finished attempt in the harm field.
	/// </summary>
	public static void requestBossBattleEndData(int pTotalHarm)
	{
		JSONClass requestData = new JSONClass();
		requestData["harm"] = pTotalHarm;
        NetworkManager.Instance.sendData(21004, requestData);
	}
}

public class BossBattleOpenData : BaseData
{
	/// <summary>
	/// Asks to open the boss with the given id.
	/// </summary>
	public static void requestBossBattleOpenData(int pBossID)
	{
		JSONClass requestData = new JSONClass();
		requestData["bossId"] = pBossID;
        NetworkManager.Instance.sendData(21002, requestData);
	}
}

public class BossBattleRefreshData : BaseData
{
	public static void requestBossBattleRefreshData()
	{
		JSONClass sendData = new JSONClass();
        NetworkManager.Instance.sendData(21001, sendData);
	}
}

public class BossBattleResultData : BaseData
{
	public bool hasResult;
	public bool isWin;
	public int bossID;
	public int guildGold;
	public bool hasHamrRank;
	public List<PlayerHarm> harmList;
	public List<ResourceData> itemList;
	
	public static void requestBossBattleResultData()
	{		
		JSONClass sendData = new JSONClass();
        NetworkManager.Instance.sendData(21006, sendData);
	}
	
	/// <summary>
	/// When success is not 1, only hasResult is set and harmList and itemList stay null, so callers
	/// should check hasResult first.
	/// </summary>
	public static BossBattleResultData parseBossBattleResultData(JSONNode pNode)
	{
		BossBattleResultData data = new BossBattleResultData();
		data.hasResult = (int)pNode["success"]==1;
		if(data.hasResult)
		{
			// A boss blood of 0 or below counts as a win, so overkill still wins.
			data.isWin = (int)pNode["targetBossBlood"]<=0;
			data.bossID = (int)pNode["targetBoss"];
			data.guildGold = (int)pNode["gold"];
			data.hasHamrRank = pNode["targetBossHarmRank"] is JSONArray;
			data.harmList = new List<PlayerHarm>();
			if(data.hasHamrRank)
			{
				JSONArray harmArray = (JSONArray)pNode["targetBossHarmRank"];
				foreach(JSONNode hNode in harmArray)
				{
					data.harmList.Add(PlayerHarm.parsePlayerHarm(hNode));
				}
				data.harmList.Sort(PlayerHarm.comparePlayer);
			}
			// The as cast yields null when item is missing or is not an array, which leaves
			// itemList empty.
			JSONArray bArray = pNode["item"] as JSONArray;			
			data.itemList = new List<ResourceData>();
			if(bArray != null)
			foreach(JSONNode bNode in bArray)
			{
				data.itemList.Add(ResourceData.ParseJson(bNode));
			}
		}		
		return data;		
	}
	
	public static BossBattleResultData getCurrent()
	{
		BossBattleResultData data = DataManager.Instance.getData<BossBattleResultData>();
		return data;
	}
}

public class BossBattleStartData : BaseData
{
	public int theoreticalHarm;	//理论伤害
	
	public static void requestBossBattleStartData()
	{
		JSONClass sendData = new JSONClass();
        NetworkManager.Instance.sendData(21003, sendData);
	}
	
	public static BossBattleStartData parseBossBattleStartData(JSONNode pNode)
	{
		BossBattleStartData data = new BossBattleStartData();
		// The reply's power field is stored as theoreticalHarm.
		data.theoreticalHarm = (int)pNode["power"];
		return data;
	}
	
	public static BossBattleStartData getCurrent()
	{
		BossBattleStartData data = DataManager.Instance.getData<BossBattleStartData>();
		return data;
	}
}
