/*
 * Asks the server to revive one team. The reply carries the player's diamonds and gold, both
 * teams' revive and fast-revive cooldown times, and each team's hero states. The request names
 * only one team, but the reply describes both, so one response refreshes the state of both teams.
 * The field layout matches RelicRecoveryHeroData, with currency in place of the shield and cheese
 * counts.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 复活队伍
/// </summary>
public class RelicRebirthTeamData : BaseData
{
    /// <summary>
    /// 玩家 钻石
    /// </summary>
    public long PlayerDiamond;
    /// <summary>
    /// 玩家 金币
    /// </summary>
    public long PlayerGolen;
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


    public RelicRebirthTeamData()
    {
    }

    public static void RequestData( int pTeam)
    {
		JSONClass requestJson = new SimpleJSON.JSONClass();
        // pTeam is sent as given under "team"; no range check happens here.
        requestJson["team"] = pTeam;
        Singleton<NetworkManager>.Instance.sendData(16008, requestJson);
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }


    public static RelicRebirthTeamData ParseData(SimpleJSON.JSONNode pJsonNode)
    {
        RelicRebirthTeamData tRelicRebirthTeamData = new RelicRebirthTeamData();
        // "golden" feeds PlayerGolen. Both currencies are read as long.
        tRelicRebirthTeamData.PlayerDiamond = pJsonNode["diamond"];
        tRelicRebirthTeamData.PlayerGolen = pJsonNode["golden"];
        // Both hero lists exist before any array is read, so a team whose state array is empty
        // still gets an empty, non-null list.
        tRelicRebirthTeamData.Team1HeroStateList = new System.Collections.Generic.List<RelicHeroState>();
        tRelicRebirthTeamData.Team2HeroStateList = new System.Collections.Generic.List<RelicHeroState>();
        // "team1Revive" holds the revive time and "team1FastReborn" the fast-revive cooldown; team
        // 2 has the same pair of keys.
        tRelicRebirthTeamData.Team1RebirthTime = pJsonNode["team1Revive"];
        tRelicRebirthTeamData.Team2RebirthTime = pJsonNode["team2Revive"];
        tRelicRebirthTeamData.Team1RebirthColdTime = pJsonNode["team1FastReborn"];
        tRelicRebirthTeamData.Team2RebirthColdTime = pJsonNode["team2FastReborn"];

        SimpleJSON.JSONArray tTeam1HeroStateListArray = pJsonNode["team1HeroStateList"].AsArray;
        foreach (SimpleJSON.JSONNode tHeroStateNode in tTeam1HeroStateListArray)
        {
            // Each entry is parsed by RelicHeroState.ParseData in array order, so the list keeps
            // the server's order; team 2 follows from its own array.
            tRelicRebirthTeamData.Team1HeroStateList.Add(RelicHeroState.ParseData(tHeroStateNode));
        }
        SimpleJSON.JSONArray tTeam2HeroStateListArray = pJsonNode["team2HeroStateList"].AsArray;
        foreach (SimpleJSON.JSONNode tHeroStateNode in tTeam2HeroStateListArray)
        {
            tRelicRebirthTeamData.Team2HeroStateList.Add(RelicHeroState.ParseData(tHeroStateNode));
        }
        return tRelicRebirthTeamData;
    }
}
