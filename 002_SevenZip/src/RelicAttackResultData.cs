/*
 * Sends a relic tower attack result and parses the reply, whose per-battle state can also be
 * reapplied to an existing instance. ParseData reads the win value, honour and earned items
 * itself, then hands the node to Apply. Apply fills the revive times, battle result, kill rankings
 * and both teams' hero states. Because Apply is public, it can refresh those parts from a later
 * node without reparsing the rest.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

public class RelicAttackResultData : BaseData
    //注意:此处是解析后客服端真正使用的数据
{
    public int Win; //战斗结果 0失败 1胜利 2平局
    public long BattleGainHonour; //荣耀值
    public long addBattleHonor;
    public List<ResourceData> EarnItemList;
    public long Team1RebirthTime;
    public long Team2RebirthTime;
    public long Team1RebirthColdTime;
    public long Team2RebirthColdTime;
    public List<RelicHeroState> Team1HeroStateList;
    public List<RelicHeroState> Team2HeroStateList;
    public List<KillRankData> Rankings;
    public int BattleResult;

    public RelicAttackResultData()
    {

    }

    /// <summary>
    /// The hero states sent come from HeroManager's friend heroes, not from pFriendBps. Only
    /// the battle strings use the parameters.
    /// </summary>
    public static void RequestData(int pAttackType, int pCostType, int pTeam, int pResult, int pTeamRank, int pEmeryRank, List<HeroBattlePointData> pFriendBps, List<HeroBattlePointData> pEnemyBps, List<long> pCostRuneList)
    {
        JSONClass json = new JSONClass();
        JSONArray heroStats = new JSONArray();
        List<HeroBattlePointData> mBattleHeroList = Singleton<HeroManager>.Instance.getHeroBattlePoints(HeroGroup.Friend, false, true);
        foreach (HeroBattlePointData bpData in mBattleHeroList)
        {
            heroStats.Add(bpData.toJsonClass());
        }

        json["attackType"] = pAttackType;
        json["costType"] = pCostType;
        json["team"] = pTeam;
        json["win"] = pResult;
        json["teamRank"] = pTeamRank;
        // The enemy rank goes out under TargetRank, capitalised unlike the other keys.
        json["TargetRank"] = pEmeryRank;
        json["heroStateList"] = heroStats;

        json["friendBpStr"] = Singleton<HeroManager>.Instance.generateBpStr(pFriendBps);
        json["enemyBpStr"] = Singleton<HeroManager>.Instance.generateBpStr(pEnemyBps);
        json["BpStrCIA"] = Singleton<HeroManager>.Instance.getCIA(pFriendBps, pEnemyBps);

        json["runeCostIdList"] = JSONArray.FromLongArry(pCostRuneList);

        // Unlike the monster-side requests, this one sends no star, mode, seed or time fields.
        Singleton<NetworkManager>.Instance.sendData(CMDs.RELIC_ATTACK_TOWER_RESULT, json);
    }

    public static RelicAttackResultData ParseData(JSONNode pJsonNode)
    {
        RelicAttackResultData data = new RelicAttackResultData();
        data.EarnItemList = new List<ResourceData>();

        data.Win = (int)pJsonNode["win"];
        data.BattleGainHonour = (long)pJsonNode["battleHonor"];
        data.addBattleHonor = (long)pJsonNode["addBattleHonor"];

        JSONArray earnItemlist = pJsonNode["earnResourceList"].AsArray;
        foreach (JSONNode item in earnItemlist)
        {
            data.EarnItemList.Add(ResourceData.ParseJson(item));
        }

        // Apply does not touch Win, honour or EarnItemList, so those values come only from the
        // lines above.
        data.Apply(pJsonNode);
        return data;
    }

    public void Apply(JSONNode pJsonNode)
    {
        // Each call replaces the three lists with new ones instead of clearing them, so a caller
        // still holding an old list keeps its old contents and a second call does not append.
        Rankings = new List<KillRankData>();
        Team1HeroStateList = new List<RelicHeroState>();
        Team2HeroStateList = new List<RelicHeroState>();
        Team1RebirthTime = (long)pJsonNode["team1Revive"];
        Team2RebirthTime = (long)pJsonNode["team2Revive"];
        Team1RebirthColdTime = (long)pJsonNode["team1FastReborn"];
        Team2RebirthColdTime = (long)pJsonNode["team2FastReborn"];
        // BattleResult is read from its own key, separately from Win.
        BattleResult = (int)pJsonNode["battleResult"];

        // Rankings come from rankingList and keep the reply's order.
        JSONArray rankNodes = pJsonNode["rankingList"].AsArray;
        foreach (JSONNode rankNode in rankNodes)
        {
            Rankings.Add(KillRankData.ParseData(rankNode));
        }

        JSONArray team1HeroStateList = pJsonNode["team1HeroStateList"].AsArray;
        foreach (JSONNode hero in team1HeroStateList)
        {
            Team1HeroStateList.Add(RelicHeroState.ParseData(hero));
        }

        JSONArray team2HeroStateList = pJsonNode["team2HeroStateList"].AsArray;
        foreach (JSONNode hero in team2HeroStateList)
        {
            Team2HeroStateList.Add(RelicHeroState.ParseData(hero));
        }
    }
}
