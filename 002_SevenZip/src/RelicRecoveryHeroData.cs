/*
 * Requests that one hero of one team be recovered. The reply carries the shield and cheese counts,
 * both teams' revive and fast-revive cooldown times, and both teams' hero states. Its layout
 * matches RelicRebirthTeamData except that "buXiuDun" and "naiLao" replace the currency fields.
 * Both replies therefore carry the same per-team timers and state lists.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 恢复英雄
/// </summary>
public class RelicRecoveryHeroData : BaseData
{
    /// <summary>
    /// 不修盾数量
    /// </summary>
    public int ImmortalShield;
    /// <summary>
    /// 奶酪数量
    /// </summary>
    public int CheeseCount;
    /// <summary>
    /// 队伍1 复活时间
    /// </summary>
    public long Team1RebirthTime;
    /// <summary>
    /// 队伍2 复活时间
    /// </summary>
    public long Team2RebirthTime;

    /// <summary>
    /// 队伍1 快速复活冷却时间
    /// </summary>
    public long Team1RebirthColdTime;
    /// <summary>
    /// 队伍2 快速复活冷却时间
    /// </summary>
    public long Team2RebirthColdTime;

    /// <summary>
    /// 队伍1 英雄状态
    /// </summary>
    public System.Collections.Generic.List<RelicHeroState> Team1HeroStateList;

    /// <summary>
    /// 队伍2 英雄状态
    /// </summary>
    public System.Collections.Generic.List<RelicHeroState> Team2HeroStateList;


    public RelicRecoveryHeroData()
    {
    }

    public static void RequestData(int tTeamId, int tHeroId)
    {
		JSONClass requestJson = new SimpleJSON.JSONClass();
        // The team and hero ids are sent unchecked. The wait dialog opens right after the send, as
        // in the other relic requests.
        requestJson["team"] = tTeamId;
        requestJson["heroId"] = tHeroId;
		Singleton<NetworkManager>.Instance.sendData(16005, requestJson);
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }


    public static RelicRecoveryHeroData ParseData(SimpleJSON.JSONNode pJsonNode)
    {
        RelicRecoveryHeroData tRelicRecoveryHeroData = new RelicRecoveryHeroData();
        // The lists are created first, so an empty state array leaves an empty, non-null list
        // rather than null.
        tRelicRecoveryHeroData.Team1HeroStateList = new System.Collections.Generic.List<RelicHeroState>();
        tRelicRecoveryHeroData.Team2HeroStateList = new System.Collections.Generic.List<RelicHeroState>();
        // "buXiuDun" is the shield count and "naiLao" the cheese count; both are read as int. The
        // four time fields below are read as long.
        tRelicRecoveryHeroData.ImmortalShield = pJsonNode["buXiuDun"];
        tRelicRecoveryHeroData.CheeseCount = pJsonNode["naiLao"];
        tRelicRecoveryHeroData.Team1RebirthTime = pJsonNode["team1Revive"];
        tRelicRecoveryHeroData.Team2RebirthTime = pJsonNode["team2Revive"];
        tRelicRecoveryHeroData.Team1RebirthColdTime = pJsonNode["team1FastReborn"];
        tRelicRecoveryHeroData.Team2RebirthColdTime = pJsonNode["team2FastReborn"];

        SimpleJSON.JSONArray tTeam1HeroStateListArray = pJsonNode["team1HeroStateList"].AsArray;
        foreach (SimpleJSON.JSONNode tHeroStateNode in tTeam1HeroStateListArray)
        {
            // Team 1 states are added in array order, and team 2 follows from its own array.
            tRelicRecoveryHeroData.Team1HeroStateList.Add(RelicHeroState.ParseData(tHeroStateNode));
        }
        SimpleJSON.JSONArray tTeam2HeroStateListArray = pJsonNode["team2HeroStateList"].AsArray;
        foreach (SimpleJSON.JSONNode tHeroStateNode in tTeam2HeroStateListArray)
        {
            tRelicRecoveryHeroData.Team2HeroStateList.Add(RelicHeroState.ParseData(tHeroStateNode));
        }

        return tRelicRecoveryHeroData;
    }
}
