/*
 * Holds request and reply types for looking up and fighting another player. QueryCompetitorData
 * fetches an opponent's profile built from CompetitorInfo, CompetitorArenaInfo and a
 * DefendHeroInfo lineup; RequestChallengeData and RequestRevengeData start a fight and keep the
 * opponent's heroes; RevengeResultData reports a revenge fight and reads the score change;
 * SaveDefendTeamData sends the player's own lineup. Request methods only send and Parse methods
 * only build objects; the hero getters find data only once a parsed object has been stored in
 * DataManager.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

// 查询对手数据
public class QueryCompetitorData : BaseData
{
    // 对手基础数据
    public CompetitorInfo PlayerData;
    // 对手竞技场信息
    public CompetitorArenaInfo CompetitorArenaInfo;
    // 对手defend阵容
    public List<DefendHeroInfo> DefendHeroList;
    // 对手大本营战斗力
    public int CombatValue;
	public string allianceName; //联盟名称
	public long allianceID; //联盟ID
	public int allianceApply; //是否需要申请加入联盟 1 需要 0不需要
	public int friendApply; //是否需要申请加为好友0 需要 1 不要
    /// <summary>
    /// 获取匹配信息
    /// </summary>
    public static void RequestQueryCompetitorData(long targetId)
    {
        JSONClass jsonObject = new JSONClass();
        jsonObject["targetId"] = targetId;
        // Code 1004 carries only the target ID; the reply is handled by ParseQueryCompetitorData.
        NetworkManager.Instance.sendData(1004, jsonObject);
    }

    /// <summary>
    /// 获取匹配信息
    /// </summary>
    public static QueryCompetitorData ParseQueryCompetitorData(JSONNode tJsonNode)
    {
        QueryCompetitorData tData = new QueryCompetitorData();

        // Created before parsing so the list is empty, not null, when lineupData is absent.
        tData.DefendHeroList = new List<DefendHeroInfo>();

        tData.PlayerData = CompetitorInfo.ParseCompetitorInfo(tJsonNode["playerData"]);
        tData.CompetitorArenaInfo = CompetitorArenaInfo.ParseCompetitorArenaInfo(tJsonNode["arenaData"]);
        tData.CombatValue = tJsonNode["battlePower"];
		tData.allianceName = tJsonNode["allianceName"];
		tData.allianceID = tJsonNode["allianceId"];
		tData.allianceApply = tJsonNode["allianceApply"];
		tData.friendApply = tJsonNode["friendApply"];
        // lineupData may be absent or not an array; the as cast then gives null and the lineup
        // loop is skipped.
        JSONArray defendHeroDataList = tJsonNode["lineupData"] as JSONArray;
        if (defendHeroDataList != null)
        {
            foreach (JSONNode tNode in defendHeroDataList)
            {
                tData.DefendHeroList.Add(DefendHeroInfo.ParseDefendHeroInfo(tNode));
            }
        }

        return tData;
    }
}

// 竞技场玩家基础信息
public class CompetitorInfo
{
    // 玩家ID
    public long PlayerId;
    // 玩家名称
    public string PlayerName;
    // 玩家形象id
    public string Avatar;
    // 玩家等级
    public int Level;

    /// <summary>
    /// 解析玩家基础信息
    /// </summary>
    public static CompetitorInfo ParseCompetitorInfo(JSONNode tJsonNode)
    {
        CompetitorInfo tData = new CompetitorInfo();

        // Keys here differ from BaseFriendData's: avatar and level instead of playerAvatar and
        // playerLevel.
        tData.PlayerId = tJsonNode["playerId"];
        tData.PlayerName = tJsonNode["playerName"];
        tData.Avatar = tJsonNode["avatar"];
        tData.Level = tJsonNode["level"];

        return tData;
    }
}

// 竞技场信息
public class CompetitorArenaInfo
{
    // 竞技场积分
    public int Score;
    // 竞技场名次
    public int Rank;

    /// <summary>
    /// 解析竞技场信息
    /// </summary>
    public static CompetitorArenaInfo ParseCompetitorArenaInfo(JSONNode tJsonNode)
    {
        CompetitorArenaInfo tData = new CompetitorArenaInfo();

        tData.Score = tJsonNode["score"];
        tData.Rank = tJsonNode["rank"];
        // Negative ranks are clamped to 0, so a rank of -1 from the server is stored as 0; other
        // values pass through unchanged.
        if( tData.Rank < 0 )
        {
            tData.Rank = 0;
        }
        return tData;
    }
};

// 后援怪兽信息
public class DefendHeroInfo
{
    // 后援怪兽id
    public int HeroId;

    // 后援怪兽等级
    public int HeroLevel;

    // 强化次数
    public int Quality;

    // 进化次数
    public int Star;

    // 形象ID
    public int AvartarIndex;

    /// <summary>
    /// 解析后援怪兽信息
    /// </summary>
    public static DefendHeroInfo ParseDefendHeroInfo(JSONNode tJsonNode)
    {
        DefendHeroInfo tData = new DefendHeroInfo();

        tData.HeroId = tJsonNode["heroId"];
        tData.HeroLevel = tJsonNode["heroLevel"];
        tData.Quality = tJsonNode["quality"];
        tData.Star = tJsonNode["star"];
        // Filled from the model key, not from a key named after the field.
        tData.AvartarIndex = tJsonNode["model"];
        return tData;
    }
};
/// <summary>
/// 请求挑战
/// </summary>
public class RequestChallengeData : BaseData
{
    //挑战消耗
    public List<ItemData> CostItemList;

    /// <summary>
    /// Opponent's heroes from the challenge reply, read back by getTargetHeroList and getCardByID.
    /// </summary>
    public List<HeroCardUnitData> HeroDataList;

    /// <summary>
    /// 请求对手数据
    /// </summary>
    public static void RequestChallenge(long targetId)
    {
        JSONClass jsonObject = new JSONClass();
        jsonObject["targetId"] = targetId;
        NetworkManager.Instance.sendData(10005, jsonObject);
    }

    /// <summary>
    /// 解析挑战数据
    /// </summary>
    public static RequestChallengeData ParseRequestChallengeData(JSONNode tJosnNode)
    {
        RequestChallengeData tData = new RequestChallengeData();

        // Both lists start empty, so an array with no entries leaves an empty list rather than
        // null.
        tData.CostItemList = new List<ItemData>();

        tData.HeroDataList = new List<HeroCardUnitData>();

        // Both arrays are walked in order, so CostItemList and HeroDataList keep the server's
        // order; items go through ItemData.ParseJson and heroes through
        // HeroCardUnitData.parseHeroCardUnitData.
        JSONArray costItemList = tJosnNode["costItemList"] as JSONArray;
        foreach (JSONNode tNode in costItemList)
        {
            tData.CostItemList.Add(ItemData.ParseJson(tNode));
        }
		JSONArray costHeroList = tJosnNode["heroDataList"] as JSONArray;
        foreach (JSONNode tNode in costHeroList)
        {
            tData.HeroDataList.Add(HeroCardUnitData.parseHeroCardUnitData(tNode));
        }

        return tData;
    }

    /// <summary>
    /// Reads the instance stored in DataManager, not an object returned by the parser, so it
    /// reflects whichever challenge reply was last stored.
    /// </summary>
    public static List<HeroCardUnitData> getTargetHeroList()
    {
        RequestChallengeData tData = Singleton<DataManager>.Instance.getData<RequestChallengeData>();
        return tData.HeroDataList;
    }

    /// <summary>
    /// Linear scan by heroBaseData.heroId returning the first match, or null when none matches;
    /// with heroes 3, 7, 7 a lookup of 7 returns the first 7.
    /// </summary>
    public static HeroCardUnitData getCardByID(int pHeroID)
    {
        RequestChallengeData tData = Singleton<DataManager>.Instance.getData<RequestChallengeData>();

        foreach (HeroCardUnitData tHeroData in tData.HeroDataList)
        {
            if (tHeroData.heroBaseData.heroId == pHeroID)
            {
                return tHeroData;
            }
        }

        return null;
    }
};
/// <summary>
/// 请求复仇数据
/// </summary>
public class RequestRevengeData : BaseData
{
    //复仇消耗
    public List<ItemData> CostItemList;

    /// <summary>
    /// Opponent's heroes for the revenge fight, read back by the getters below.
    /// </summary>
    public List<HeroCardUnitData> HeroDataList;

    /// <summary>
    /// 请求对手数据
    /// </summary>
    public static void RequestRevenge(long targetId, long revengeId)
    {
        // Unlike a challenge, a revenge request also carries revengeId, sent under code 10007.
        JSONClass jsonObject = new JSONClass();
        jsonObject["targetId"] = targetId;
        jsonObject["revengeId"] = revengeId;
        NetworkManager.Instance.sendData(10007, jsonObject);
    }

    /// <summary>
    /// 解析复仇数据
    /// </summary>
    public static RequestRevengeData ParseRequestRevengeData(JSONNode tJsonNode)
    {
        RequestRevengeData tData = new RequestRevengeData();

        tData.CostItemList = new List<ItemData>();

        tData.HeroDataList = new List<HeroCardUnitData>();

        // Parsed the same way as a challenge reply: costs via ItemData.ParseJson, heroes via
        // parseHeroCardUnitData, both in server order.
        JSONArray tCostItemDataList = tJsonNode["costItemList"] as JSONArray;
        foreach (JSONNode tNode in tCostItemDataList)
        {
            tData.CostItemList.Add(ItemData.ParseJson(tNode));
        }

        JSONArray heroDataList = tJsonNode["heroDataList"] as JSONArray;
        foreach (JSONNode tNode in heroDataList)
        {
            tData.HeroDataList.Add(HeroCardUnitData.parseHeroCardUnitData(tNode));
        }

        return tData;
    }

    /// <summary>
    /// Reads the stored RequestRevengeData, so it is independent of the challenge getters above.
    /// </summary>
    public static List<HeroCardUnitData> getTargetHeroList()
    {
        RequestRevengeData tData = Singleton<DataManager>.Instance.getData<RequestRevengeData>();
        return tData.HeroDataList;
    }

    public static HeroCardUnitData getCardByID(int pHeroID)
    {
        RequestRevengeData tData = Singleton<DataManager>.Instance.getData<RequestRevengeData>();

        foreach (HeroCardUnitData tHeroData in tData.HeroDataList)
        {
            if (tHeroData.heroBaseData.heroId == pHeroID)
            {
                return tHeroData;
            }
        }

        return null;
    }
};
/// <summary>
/// 复仇结果数据
/// </summary>
public class RevengeResultData : BaseData
{
    // 玩家本次战斗积分结果
    public int ScoreChange;
    // 协议发送的魔晶数量
    public int EarnDiamond;
    // 本次兑换可以获得排名
    public int Rank;

    /// <summary>
    /// Builds the revenge report sent under code 10008: IDs, result, stars, elapsed time and
    /// battle-point strings for both sides.
    /// </summary>
    public static void RequestRevengeResult(long targetId,long revengeId, int beAttackWin, int star, double pRealTime,
		List<HeroBattlePointData> pFriendBps, List<HeroBattlePointData> pEnemyBps)
    {
        JSONClass jsonObject = new JSONClass();
        jsonObject["targetId"] = targetId;
        jsonObject["revengeId"] = revengeId;
		// beAttackWin is sent under the attackWin key.
		jsonObject["attackWin"] = beAttackWin;
        jsonObject["star"] = star;
        // The cast drops the fraction, so 12.9 becomes 12.
        jsonObject["costTime"] = (long)pRealTime;
		// Each side's battle points become a string through HeroManager.generateBpStr; BpStrCIA is
		// computed from both lists together by getCIA.
		jsonObject["friendBpStr"] = Singleton<HeroManager>.Instance.generateBpStr(pFriendBps);
		jsonObject["enemyBpStr"] = Singleton<HeroManager>.Instance.generateBpStr(pEnemyBps);
		jsonObject["BpStrCIA"] = Singleton<HeroManager>.Instance.getCIA(pFriendBps, pEnemyBps);
        NetworkManager.Instance.sendData(10008, jsonObject);
    }

    /// <summary>
    /// 复仇结果数据
    /// </summary>
    public static RevengeResultData ParseRevengeResultData(JSONNode tJsonNode)
    {
        // Reads only scoreChange, earnDiamond and rank; other reply keys are ignored.
        RevengeResultData tData = new RevengeResultData();

        tData.ScoreChange = tJsonNode["scoreChange"];

        tData.EarnDiamond = tJsonNode["earnDiamond"];

        tData.Rank = tJsonNode["rank"];

        return tData;
    }
};


/// <summary>
/// 保存后援数据
/// </summary>
public class SaveDefendTeamData : BaseData
{
    // 防守阵容
    public List<int> DefendHeroList;

    // 大本营战斗力
    public int CombatValue;
    public static void RequestSaveDefendData(List<int> heroList)
    {
        JSONClass jsonObject = new JSONClass();
        // Each hero ID is wrapped in a JSONData and appended, so the heroIds array keeps
        // heroList's order; an empty list sends an empty array.
        JSONArray qu = new JSONArray();

        foreach (int heroId in heroList)
        {
            JSONData qu2 = new JSONData(heroId);
            qu.Add(qu2);
        }
        jsonObject["heroIds"] = qu;
        NetworkManager.Instance.sendData(2009, jsonObject);
    }
    /// <summary>
    /// 解析后援数据
    /// </summary>
    public static SaveDefendTeamData ParseSaveDefendTeamData(JSONNode tJsonNode)
    {
        SaveDefendTeamData tData = new SaveDefendTeamData();
        // The reply names the saved lineup lineupHeroIds, not heroIds as in the request.
        int[] qu = tJsonNode["lineupHeroIds"];
        tData.DefendHeroList = new List<int>(qu);
        tData.CombatValue = tJsonNode["battlePower"];
        return tData;
    }

}
