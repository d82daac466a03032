/*
 * Reports a finished shaman-side relic battle and parses the reply, which carries the current win
 * streak and the streak ranking. RequestData builds the same fields as
 * RelicAttackMonsterResultData's request: hero states from pFriendBps, the truncated time, the
 * battle strings and the spent rune IDs. It sends them under RELIC_ATTACK_MONSTER_RESULT.
 * ParseData reads the win value, honour, earned items and winStreak, then Apply fills the revive
 * times, rankings and both teams' hero states. Apply is public, so a later node can refresh those
 * parts.
 */
using SimpleJSON;
using System.Collections.Generic;

public class RelicAttackShamanResultData : BaseData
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

    //当前连胜次数
    public int WinCountinuity;

    //连胜排行榜
    public List<KillRankData> Rankings;

    public RelicAttackShamanResultData() { }

    public static void RequestData(int pWin, int pStar, int pTeam, int pMode, int pRandSeed, double pRealTime, 
        List<HeroBattlePointData> pFriendBps, List<HeroBattlePointData> pEnemyBps, List<long> pCostRuneList)
    {
        JSONClass json = new JSONClass();
        JSONArray heroStats = new JSONArray();
        foreach (HeroBattlePointData bpData in pFriendBps)
        {
            heroStats.Add(bpData.toJsonClass());
        }
        json["win"] = pWin;
        json["star"] = pStar;
        json["team"] = pTeam;
        json["mode"] = pMode;
        json["randSeed"] = pRandSeed;
        // The cast truncates toward zero, so a pRealTime of 7.99 is sent as 7.
        json["costTime"] = (long)pRealTime;
        json["heroStateList"] = heroStats;

        json["friendBpStr"] = Singleton<HeroManager>.Instance.generateBpStr(pFriendBps);
        json["enemyBpStr"] = Singleton<HeroManager>.Instance.generateBpStr(pEnemyBps);
        json["BpStrCIA"] = Singleton<HeroManager>.Instance.getCIA(pFriendBps, pEnemyBps);

        json["runeCostIdList"] = JSONArray.FromLongArry(pCostRuneList);

        Singleton<NetworkManager>.Instance.sendData(CMDs.RELIC_ATTACK_MONSTER_RESULT, json);
    }

    public static RelicAttackShamanResultData ParseData(JSONNode pJsonNode)
    {
        RelicAttackShamanResultData data = new RelicAttackShamanResultData();
        data.EarnItemList = new List<ResourceData>();

        data.Win = (int)pJsonNode["win"];
        data.BattleGainHonour = (long)pJsonNode["battleHonor"];
        data.addBattleHonor = (long)pJsonNode["addBattleHonor"];
        // Stored here as WinCountinuity, while RelicAttackShamanData stores the same key as
        // WinContinuous.
        data.WinCountinuity = (int)pJsonNode["winStreak"];

        JSONArray earnItemlist = pJsonNode["earnResourceList"].AsArray;
        foreach (JSONNode item in earnItemlist)
        {
            data.EarnItemList.Add(ResourceData.ParseJson(item));
        }

        data.Apply(pJsonNode);

        return data;
    }

    public void Apply(JSONNode pJsonNode)
    {
        // Each call creates new lists, so earlier references keep their old contents and a second
        // Apply does not append.
        Rankings = new List<KillRankData>();
        Team1HeroStateList = new List<RelicHeroState>();
        Team2HeroStateList = new List<RelicHeroState>();
        // Apply does not set Win, honour, the streak or earned items; only ParseData sets those.
        Team1RebirthTime = (long)pJsonNode["team1Revive"];
        Team2RebirthTime = (long)pJsonNode["team2Revive"];
        Team1RebirthColdTime = (long)pJsonNode["team1FastReborn"];
        Team2RebirthColdTime = (long)pJsonNode["team2FastReborn"];

        //连胜排行榜
        JSONArray rankNodes = pJsonNode["winStreakRankingList"].AsArray;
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
