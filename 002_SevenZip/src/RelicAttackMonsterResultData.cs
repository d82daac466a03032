/*
 * Reports a finished relic monster attack to the server and parses the reply. RequestData sends
 * the result, star, team, mode, seed and elapsed time, with one hero-state object per friendly
 * battle point. It also sends two battle strings and a third value built by HeroManager from both
 * sides, plus the IDs of the runes spent. ParseData reads the win value, honour, earned items,
 * dropped rune, revive and fast-reborn times, and both teams' hero states.
 */
using SimpleJSON;
using System.Collections.Generic;

public class RelicAttackMonsterResultData : BaseData
    //注意:此处是解析后客服端真正使用的数据
{
    public int Win; //战斗结果
    public long BattleGainHonour; //荣耀值
    public long addBattleHonor;
    public int Team;
    public List<ResourceData> EarnItemList;
    public long Team1RebirthTime;
    public long Team2RebirthTime;
    public long Team1RebirthColdTime;
    public long Team2RebirthColdTime;
    public List<RelicHeroState> Team1HeroStateList;
    public List<RelicHeroState> Team2HeroStateList;
    public int DropRuneID;

    public RelicAttackMonsterResultData()
    {

    }

    public static void RequestData(int pWin, int pStar,int pTeam, int pMode, int pRandSeed, double pRealTime, List<HeroBattlePointData> pFriendBps, List<HeroBattlePointData> pEnemyBps, List<long> pCostRuneList)
    {
        JSONClass json = new JSONClass();
        JSONArray heroStats = new JSONArray();
        // Hero states come from pFriendBps in list order; the enemy list only feeds the battle
        // values below.
        foreach (HeroBattlePointData bpData in pFriendBps)
        {
            heroStats.Add(bpData.toJsonClass());
        }
        json["win"] = pWin;
        json["star"] = pStar;
        json["team"] = pTeam;
        json["mode"] = pMode;
        json["randSeed"] = pRandSeed;
        // The cast truncates toward zero, so a pRealTime of 12.9 is sent as 12.
        json["costTime"] = (long)pRealTime;
        json["heroStateList"] = heroStats;
        
        json["friendBpStr"] = Singleton<HeroManager>.Instance.generateBpStr(pFriendBps);
        json["enemyBpStr"] = Singleton<HeroManager>.Instance.generateBpStr(pEnemyBps);
        // Computed from both battle point lists together.
        json["BpStrCIA"] = Singleton<HeroManager>.Instance.getCIA(pFriendBps, pEnemyBps);

        json["runeCostIdList"] = JSONArray.FromLongArry(pCostRuneList);

        Singleton<NetworkManager>.Instance.sendData(16013, json);
    }

    public static RelicAttackMonsterResultData ParseData(JSONNode pJsonNode)
    {
        RelicAttackMonsterResultData data = new RelicAttackMonsterResultData();
        data.EarnItemList = new List<ResourceData>();

        data.Win = (int)pJsonNode["win"];
        data.BattleGainHonour = (long)pJsonNode["battleHonor"];
        data.addBattleHonor = (long)pJsonNode["addBattleHonor"];
        // The key here is Team with a capital T, unlike the other keys read in this method.
        data.Team = (int)pJsonNode["Team"];
        data.DropRuneID = (int)pJsonNode["dropRuneId"];

        JSONArray earnItemlist = pJsonNode["earnResourceList"].AsArray;
        foreach (JSONNode item in earnItemlist)
        {
            data.EarnItemList.Add(ResourceData.ParseJson(item));
        }

        data.Team1HeroStateList = new List<RelicHeroState>();
        data.Team2HeroStateList = new List<RelicHeroState>();
        // Revive and fast-reborn times are kept per team as longs taken straight from the reply;
        // nothing here converts them.
        data.Team1RebirthTime = (long)pJsonNode["team1Revive"];
        data.Team2RebirthTime = (long)pJsonNode["team2Revive"];
        data.Team1RebirthColdTime = (long)pJsonNode["team1FastReborn"];
        data.Team2RebirthColdTime = (long)pJsonNode["team2FastReborn"];

        JSONArray team1HeroStateList = pJsonNode["team1HeroStateList"].AsArray;
        foreach (JSONNode hero in team1HeroStateList)
        {
            data.Team1HeroStateList.Add(RelicHeroState.ParseData(hero));
        }

        JSONArray team2HeroStateList = pJsonNode["team2HeroStateList"].AsArray;
        foreach (JSONNode hero in team2HeroStateList)
        {
            data.Team2HeroStateList.Add(RelicHeroState.ParseData(hero));
        }

        return data;
    }
}
