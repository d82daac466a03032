/*
 * Handles one tower attack in the relic battle. RequestData sends the tower id and team as message
 * 16010 and opens a wait dialog, and ParseData builds the fight setup from the reply. In mode 0
 * the enemy is a monster group whose name, level and power come from local metadata looked up by
 * monsterId; in any other mode the reply carries an enemy player with heroes, hero states and
 * tech. The lookup overrides read the instance stored in
 * DataManager.Instance.mRelicDefendData.mRelicAttackTowerData. RelicAttackTowerResultData sends
 * the result as message 16011 and parses honour, tower damage, rewards and team states.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

public class RelicAttackTowerData : RelicAttackBaseData
{
    public int TowerID;
   
    //Request
    public static void RequestData(int tTowerId, int pTeam)
    {
        JSONClass tSendJc = new JSONClass();
        tSendJc["towerId"] = tTowerId;
        tSendJc["team"] = pTeam;
        NetworkManager.Instance.sendData(16010, tSendJc);
        //等待
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public static RelicAttackTowerData ParseData(JSONNode pJsonNode)
    {
        RelicAttackTowerData tData = new RelicAttackTowerData();

        // All seven lists are created up front, so the target lists exist but stay empty in mode
        // 0; this is why EmeryHPRatio and EmeryMPRatio below iterate without a null check.
        tData.HeroStateList = new List<RelicHeroState>();
        tData.TechDataList = new List<TechData>();
        tData.DropItemDataList = new List<ResourceData>();
        tData.TargetHeroList = new List<HeroCardUnitData>();
        tData.TargetHeroStateList = new List<RelicHeroState>();
        tData.TargetTechDataList = new List<TechData>();
        tData.RuneDataList = new List<RelicRuneData>();

        tData.WinContinuous = pJsonNode["winCount"];
        tData.TeamID = pJsonNode["team"];
        tData.RandSeed = pJsonNode["randSeed"];
        tData.TowerID = pJsonNode["towerId"];
        tData.Mode = pJsonNode["mode"];
        // A missing or non-array value under any list key makes the as-cast null, and the foreach
        // then throws NullReferenceException.
        JSONArray tDropDataList = pJsonNode["dropResourceList"] as JSONArray;
        foreach (JSONNode tNode in tDropDataList)
        {
            tData.DropItemDataList.Add(ResourceData.ParseJson(tNode));
        }
        JSONArray tHeroStateList = pJsonNode["heroStateList"] as JSONArray;
        foreach (JSONNode tNode in tHeroStateList)
        {
            tData.HeroStateList.Add(RelicHeroState.ParseData(tNode));
        }
        JSONArray tTechDataList = pJsonNode["techDataList"] as JSONArray;
        foreach (JSONNode tNode in tTechDataList)
        {
            tData.TechDataList.Add(TechData.ParseData(tNode));
        }
        JSONArray tRuneDataList = pJsonNode["runeDataList"] as JSONArray;
        foreach (JSONNode tNode in tRuneDataList)
        {
            tData.RuneDataList.Add(RelicRuneData.ParseData(tNode));
        }

        if (tData.Mode == 0)
        {
            // Mode 0 gets no enemy block from the server, so the enemy summary is built locally.
            // The group metadata for monsterId supplies the level and power, and its
            // monsterNameID, turned into a string, is the Localization key for the name. EmeryIcon
            // is left unset.
            tData.mEmeryData = new RelicEmeryInfoData();
            tData.MonsterId = pJsonNode["monsterId"];
            //从数据仓库取得相关数据加载 
            RelicMonsterGroupMetadata tMonsterData = RelicMonsterGroupDataStore.getDataByID(tData.MonsterId);
            tData.mEmeryData.EmeryName = Localization.Get(tMonsterData.monsterNameID.ToString());
            tData.mEmeryData.EmeryLevel = tMonsterData.teamLevel;
            tData.mEmeryData.EmeryCombat = tMonsterData.power;
        }
        else
        {
            // Other modes parse the enemy player and fill the three target lists that were created
            // empty above.
            tData.mEmeryData = RelicEmeryInfoData.ParseData(pJsonNode["targetPlayerData"]);
            JSONArray tTargetHeroList = pJsonNode["targetHeroDataList"] as JSONArray;
            foreach (JSONNode tNode in tTargetHeroList)
            {
                tData.TargetHeroList.Add(HeroCardUnitData.parseHeroCardUnitData(tNode));
            }
            JSONArray tTargetHeroStateList = pJsonNode["targetHeroStateList"] as JSONArray;
            foreach (JSONNode tNode in tTargetHeroStateList)
            {
                tData.TargetHeroStateList.Add(RelicHeroState.ParseData(tNode));
            }
            JSONArray tTargetTechDataList = pJsonNode["targetTechDataList"] as JSONArray;
            foreach (JSONNode tNode in tTargetTechDataList)
            {
                tData.TargetTechDataList.Add(TechData.ParseData(tNode));
            }
        }
        
        return tData;
    }

    /// <summary>
    /// Returns HPRatio of the first state in the stored instance's TargetHeroStateList with a
    /// matching HeroId, or 0. The list is not null-checked, so this relies on the stored instance
    /// having been built by ParseData.
    /// </summary>
    public override float EmeryHPRatio(int pHeroId)
    {
        List<RelicHeroState> tHeroList = DataManager.Instance.mRelicDefendData.mRelicAttackTowerData.TargetHeroStateList;
        foreach (RelicHeroState tHero in tHeroList)
        {
            if (tHero.HeroId == pHeroId)
                return tHero.HPRatio;
        }
        return 0;
    }

    /// <summary>
    /// Performs the same lookup as EmeryHPRatio but returns MPRatio; in mode 0 the list is empty,
    /// so any id gives 0.
    /// </summary>
    public override float EmeryMPRatio(int pHeroId)
    {
        List<RelicHeroState> tHeroList = DataManager.Instance.mRelicDefendData.mRelicAttackTowerData.TargetHeroStateList;
        foreach (RelicHeroState tHero in tHeroList)
        {
            if (tHero.HeroId == pHeroId)
                return tHero.MPRatio;
        }
        return 0;
    }

    /// <summary>
    /// Returns the first card in the stored TargetHeroList whose heroBaseData.heroId matches, or
    /// null when the list is null or lacks the id; in mode 0 the list is empty, so the result is
    /// null.
    /// </summary>
    public override HeroCardUnitData GetEmeryHeroCardData(int pHeroId)
    {
        List<HeroCardUnitData> tHeroList = DataManager.Instance.mRelicDefendData.mRelicAttackTowerData.TargetHeroList;
        if (tHeroList != null)
        {
            foreach (HeroCardUnitData tCardUnitData in tHeroList)
            {
                if (tCardUnitData.heroBaseData.heroId == pHeroId)
                    return tCardUnitData;
            }
        }
        return null;
    }

    /// <summary>
    /// Searches the same stored TargetHeroList with the same matching rule as GetEmeryHeroCardData.
    /// </summary>
    public override HeroCardUnitData GetFriendHeroCardData(int pHeroId)
    {
        List<HeroCardUnitData> tHeroList = DataManager.Instance.mRelicDefendData.mRelicAttackTowerData.TargetHeroList;
        if(tHeroList != null)
        {
            foreach (HeroCardUnitData tCardUnitData in tHeroList)
            {
                if (tCardUnitData.heroBaseData.heroId == pHeroId)
                    return tCardUnitData;
            }
        }
        return null;
    }
}

/// <summary>
/// Holds the outcome of a tower fight, parsed from the server's reply to the request below.
/// </summary>
public class RelicAttackTowerResultData : BaseData
{
    public int Win;
    public int TowerSubHP;
    public long BattleGainHonour;
    public long addBattleHonor;
    public int Team;
    public List<ResourceData> EarnItemList;
    public long Team1RebirthTime;
    public long Team2RebirthTime;
    public long Team1RebirthColdTime;
    public long Team2RebirthColdTime;
    public List<RelicHeroState> Team1HeroStateList;
    public List<RelicHeroState> Team2HeroStateList;

    //Request
    public static void RequestData(int pWin, int pStar, int pTeam, int pMode, int pTowerId, int pRandSeed, double pRealTime, List<HeroBattlePointData> pFriendBps, List<HeroBattlePointData> pEnemyBps, List<long> pCostRuneList)
    {
        // Only the friend battle points are serialized into an array; the enemy list reaches the
        // server only through enemyBpStr and the getCIA value.
        JSONClass tSendJc = new JSONClass();
        JSONArray tFriendArr = new JSONArray();
        foreach (HeroBattlePointData tBpData in pFriendBps)
        {
            tFriendArr.Add(tBpData.toJsonClass());
        }
        tSendJc["win"] = pWin;
        tSendJc["star"] = pStar;
        tSendJc["team"] = pTeam;
        tSendJc["mode"] = pMode;
        tSendJc["towerId"] = pTowerId;
        tSendJc["randSeed"] = pRandSeed;
        // The cast truncates, so 30.7 is sent as 30.
        tSendJc["costTime"] = (long)pRealTime;
        tSendJc["heroStateList"] = tFriendArr;
        tSendJc["friendBpStr"] = HeroManager.Instance.generateBpStr(pFriendBps);
        tSendJc["enemyBpStr"] = HeroManager.Instance.generateBpStr(pEnemyBps);
        tSendJc["BpStrCIA"] = HeroManager.Instance.getCIA(pFriendBps, pEnemyBps);
        tSendJc["runeCostIdList"] = JSONArray.FromLongArry(pCostRuneList);
        // Sent as message 16011, with no wait dialog opened.
        NetworkManager.Instance.sendData(16011, tSendJc);
    }

    public static RelicAttackTowerResultData ParseData(JSONNode pJsonNode)
    {
        RelicAttackTowerResultData tData = new RelicAttackTowerResultData();
        tData.EarnItemList = new List<ResourceData>();
        tData.Win = pJsonNode["win"];
        // subHp fills TowerSubHP, and Team is read with a capital T, as in the Roushan result.
        tData.TowerSubHP = pJsonNode["subHp"];
        tData.BattleGainHonour = pJsonNode["battleHonor"];
        tData.addBattleHonor = pJsonNode["addBattleHonor"];
        tData.Team = pJsonNode["Team"];
        JSONArray tEarnItemList = pJsonNode["earnResourceList"] as JSONArray;
        foreach (JSONNode tNode in tEarnItemList)
        {
            tData.EarnItemList.Add(ResourceData.ParseJson(tNode));
        }
        tData.Team1HeroStateList = new List<RelicHeroState>();
        tData.Team2HeroStateList = new List<RelicHeroState>();

        // The revive keys fill the rebirth times and the fast-reborn keys fill the rebirth cold
        // times, one pair per team.
        tData.Team1RebirthTime = pJsonNode["team1Revive"];
        tData.Team2RebirthTime = pJsonNode["team2Revive"];
        tData.Team1RebirthColdTime = pJsonNode["team1FastReborn"];
        tData.Team2RebirthColdTime = pJsonNode["team2FastReborn"];

        JSONArray tTeam1HeroStateList = pJsonNode["team1HeroStateList"] as JSONArray;
        foreach (JSONNode tNode in tTeam1HeroStateList)
        {
            tData.Team1HeroStateList.Add(RelicHeroState.ParseData(tNode));
        }
        JSONArray tTeam2HeroStateList = pJsonNode["team2HeroStateList"] as JSONArray;
        foreach (JSONNode tNode in tTeam2HeroStateList)
        {
            tData.Team2HeroStateList.Add(RelicHeroState.ParseData(tNode));
        }

        return tData;
    }
}
