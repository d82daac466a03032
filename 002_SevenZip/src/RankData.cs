/*
 * Requests the ranking boards and parses each reply into a list sorted by rank. Each board sends
 * its own message number with no payload, and all except the endless and social boards also open
 * the wait dialog. Replies arrive as a "rankDataList" array. The player-board entry parsers reuse
 * BaseRankData.ParseRankData for the shared fields, copy them into their subclass, and then add
 * the board's own value. The social board uses a separate entry type built from alliance fields.
 */
using System.Collections.Generic;
using SimpleJSON;

public class RankCombatData : BaseData
{
	public List<BaseRankCombatData> rankList;

	public static void RequestData()
	{
		// The request carries no JSON body, only the message number, and the wait dialog opens
		// right after sending.
		NetworkManager.Instance.sendData(12000, null);
		UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
	}

	/// <summary>
	/// An empty rankDataList gives an empty rankList that is still not null.
	/// </summary>
	public static RankCombatData ParseData(JSONNode tJsonNode)
	{
		RankCombatData tDetail = new RankCombatData();
		tDetail.rankList = new List<BaseRankCombatData>();
		JSONArray tArr = tJsonNode["rankDataList"].AsArray;
		foreach (JSONNode node in tArr)
		{
			tDetail.rankList.Add(BaseRankCombatData.ParseData(node));
		}
		// Sorts by ascending rank, so ranks 3, 1, 2 come out as 1, 2, 3. List.Sort is not stable,
		// so entries that share a rank may end up in any order.
		tDetail.rankList.Sort((left, right) =>
		                       {
		                           if (left.rank > right.rank)
		                               return 1;
		                           if (left.rank == right.rank)
		                               return 0;
		                           return -1;
		                       });
		return tDetail;
	}
}

public class BaseRankCombatData : BaseRankData
{
	public int battlePower;
	
	public static BaseRankCombatData ParseData(JSONNode tJsonNode)
	{
		BaseRankCombatData tDetail = new BaseRankCombatData();
		// ParseRankData returns a separate BaseRankData instead of filling this subclass, so its
		// shared fields are copied across one by one below.
		BaseRankData tBase = ParseRankData(tJsonNode);
		tDetail.battlePower = (int)tJsonNode["battlePower"];
		tDetail.rank = tBase.rank;
		tDetail.playerId = tBase.playerId;
		tDetail.name = tBase.name;
		tDetail.level = tBase.level;
		tDetail.Icon = tBase.Icon;
		return tDetail;
	}
}

public class BaseRankData
{
	public int rank;			// 名次
	
	public long playerId;
	
	public string name;
	
	public int level;
	
	public string Icon;

	/// <summary>
	/// Filled from "battlePower", the same key the combat and arena subclasses read into their own
	/// fields.
	/// </summary>
	public int Combat;

	/// <summary>
	/// Reads the fields that every player board shares. The wire keys for name, level and Icon are
	/// "playerName", "playerLevel" and "avatar".
	/// </summary>
	public static BaseRankData ParseRankData(JSONNode tJsonNode)
	{
		return new BaseRankData
		{
			rank = (int)tJsonNode["rank"],
			playerId = (long)tJsonNode["playerId"],
			name = (string)tJsonNode["playerName"],
			level = (int)tJsonNode["playerLevel"],
			Icon = (string)tJsonNode["avatar"],
			Combat = (int)tJsonNode["battlePower"]
		};
	}
}

/// <summary>
/// 竞技场排名
/// </summary>
public class RankCompeteData : BaseData
{
	public List<BaseRankCompeteData> rankList;

	public static void RequestData()
	{
		NetworkManager.Instance.sendData(12001, null);
		UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
	}
	
	/// <summary>
	/// Follows the same steps as the combat board, but with BaseRankCompeteData entries.
	/// </summary>
	public static RankCompeteData ParseData(JSONNode tJsonNode)
	{
		RankCompeteData tDetail = new RankCompeteData();
		tDetail.rankList = new List<BaseRankCompeteData>();
		JSONArray tArr = tJsonNode["rankDataList"].AsArray;
		foreach (JSONNode node in tArr)
		{
			tDetail.rankList.Add(BaseRankCompeteData.ParseData(node));
		}
		tDetail.rankList.Sort((left, right) =>
		{
			if (left.rank > right.rank)
				return 1;
			if (left.rank == right.rank)
				return 0;
			return -1;
		});
		return tDetail;
	}
}

public class BaseRankCompeteData : BaseRankData
{
	public int combat;		//战力

	public int score;

    /// <summary>
    /// Reads both the battle power and the arena score on top of the shared fields copied from
    /// ParseRankData.
    /// </summary>
    public static BaseRankCompeteData ParseData(JSONNode tJsonNode)
    {
        BaseRankCompeteData tDetail = new BaseRankCompeteData();
        BaseRankData tBase = ParseRankData(tJsonNode);
        tDetail.combat = (int)tJsonNode["battlePower"];
		tDetail.score = (int)tJsonNode["score"];
		tDetail.rank = tBase.rank;
        tDetail.playerId = tBase.playerId;
        tDetail.name = tBase.name;
        tDetail.level = tBase.level;
        tDetail.Icon = tBase.Icon;
        return tDetail;
    }
}

/// <summary>
/// 挑战排行
/// </summary>
public class RankEndlessData : BaseData
{
	public List<BaseRankEndlessData> rankList;

    /// <summary>
    /// Sends with no body, and unlike most boards here it does not open the wait dialog.
    /// </summary>
    public static void RequesetData()
    {
        NetworkManager.Instance.sendData(12004, null);
    }

	public static RankEndlessData ParseData(JSONNode tJsonNode)
	{
		RankEndlessData tDetail = new RankEndlessData();
		tDetail.rankList = new List<BaseRankEndlessData>();
		JSONArray tArr = tJsonNode["rankDataList"].AsArray;
		foreach (JSONNode node in tArr)
		{
			tDetail.rankList.Add(BaseRankEndlessData.ParseData(node));
		}
        // Uses the same ascending-rank order as the other boards, written with explicit
        // greater-than and less-than branches.
        tDetail.rankList.Sort((left, right) =>
        {
            if (left.rank > right.rank)
                return 1;
            else if (left.rank < right.rank)
                return -1;
            return 0;
        });
        return tDetail;
	}
}

public class BaseRankEndlessData : BaseRankData
{
	public int maxWave;
	
	public static BaseRankEndlessData ParseData(JSONNode tJsonNode)
	{
		BaseRankEndlessData tDetail = new BaseRankEndlessData();
		BaseRankData tBase = ParseRankData(tJsonNode);
		tDetail.maxWave = (int)tJsonNode["maxWave"];
		tDetail.rank = tBase.rank;
		tDetail.playerId = tBase.playerId;
		tDetail.name = tBase.name;
		tDetail.level = tBase.level;
		tDetail.Icon = tBase.Icon;
		return tDetail;
	}
}

/// <summary>
/// 等级排行  
/// </summary>
public class RankPlayerLevelData : BaseData
{
	public List<BaseRankData> rankList;

	public static void RequestData()
	{
		NetworkManager.Instance.sendData(12002, null);
		UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
		
	}
	
	/// <summary>
	/// This board keeps plain BaseRankData entries, so level and Combat come straight from
	/// ParseRankData with no subclass.
	/// </summary>
	public static RankPlayerLevelData ParseData(JSONNode tJsonNode)
	{
		RankPlayerLevelData tDetail = new RankPlayerLevelData();
		tDetail.rankList = new List<BaseRankData>();
		JSONArray tArr = tJsonNode["rankDataList"].AsArray;
		foreach (JSONNode node in tArr)
		{
			tDetail.rankList.Add(BaseRankData.ParseRankData(node));
		}
		tDetail.rankList.Sort((left, right) =>
		{
			if (left.rank > right.rank)
				return 1;
			if (left.rank == right.rank)
				return 0;
			return -1;
		});
		return tDetail;
	}
}

/// <summary>
/// 圣遗物排行
/// </summary>
public class RankRelicData : BaseData
{
	public List<BaseRankRelicData> rankList;


	public static void RequestData()
	{
		NetworkManager.Instance.sendData(12005, null);
		UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
		
	}
	
	public static RankRelicData ParseData(JSONNode tJsonNode)
	{
		RankRelicData tDetail = new RankRelicData();
		tDetail.rankList = new List<BaseRankRelicData>();
		JSONArray tArr = tJsonNode["rankDataList"].AsArray;
		foreach (JSONNode node in tArr)
		{
			tDetail.rankList.Add(BaseRankRelicData.ParseData(node));
		}
		tDetail.rankList.Sort((left, right) =>
		                      {
			if (left.rank > right.rank)
				return 1;
			if (left.rank == right.rank)
				return 0;
			return -1;
		});
		return tDetail;
	}
}

public class BaseRankRelicData : BaseRankData
{
	public int TotalHonor;
	
	/// <summary>
	/// Adds the "totalHonor" value to the shared fields copied from ParseRankData.
	/// </summary>
	public static BaseRankRelicData ParseData(JSONNode tJsonNode)
	{
		BaseRankRelicData tDetail = new BaseRankRelicData();
        BaseRankData tBase = ParseRankData(tJsonNode);
        tDetail.TotalHonor = (int)tJsonNode["totalHonor"];
        tDetail.rank = tBase.rank;
        tDetail.playerId = tBase.playerId;
        tDetail.name = tBase.name;
        tDetail.level = tBase.level;
        tDetail.Icon = tBase.Icon;
        return tDetail;
	}
}


/// <summary>
/// 社团社交排行
/// </summary>
public class RankSocialityData : BaseData
{
	public List<BaseRankSocialityData> rankDataList;


    /// <summary>
    /// Sends with no body and, like the endless board, opens no wait dialog.
    /// </summary>
    public static void RequestData()
    {
        NetworkManager.Instance.sendData(12003, null);
    }


	/// <summary>
	/// Fills rankDataList instead of rankList, sorted by ascending Rank like the player boards.
	/// </summary>
	public static RankSocialityData ParseData(JSONNode tJsonNode)
	{
		RankSocialityData tDetail = new RankSocialityData();
		tDetail.rankDataList = new List<BaseRankSocialityData>();
		JSONArray dataArr = tJsonNode["rankDataList"].AsArray;
		foreach (JSONNode node in dataArr)
		{
			tDetail.rankDataList.Add(BaseRankSocialityData.ParseData(node));
		}
		tDetail.rankDataList.Sort((left, right) =>
		                      {
			if (left.Rank > right.Rank)
				return 1;
			if (left.Rank < right.Rank)
				return -1;
			return 0;
		});
		return tDetail;
	}


}

public class BaseRankSocialityData
{
	public int Rank;			//名次
	
	public long SocialityID;    //社团ID
	
	public string SocialityName;//社团名称
	
	public int SocialityLevel;  //社团等级
	
	public int SocialityScore;  //社团分数

	public string SocialityIcon; //社团头像
	
	public string MasterName;   //宗主名称


	/// <summary>
	/// Every field comes from an alliance key such as "allianceId" or "allianceScore", except
	/// MasterName, which comes from "masterName".
	/// </summary>
	public static BaseRankSocialityData ParseData(JSONNode tJsonNode)
	{
		return new BaseRankSocialityData
		{
			Rank = (int)tJsonNode["rank"],
			SocialityID = (long)tJsonNode["allianceId"],
			SocialityName = (string)tJsonNode["allianceName"],
			SocialityLevel = (int)tJsonNode["allianceLevel"],
			SocialityScore = (int)tJsonNode["allianceScore"],
			SocialityIcon = (string)tJsonNode["allianceAvatar"],
			MasterName = (string)tJsonNode["masterName"]
		};
	}
}
