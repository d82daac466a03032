/*
 * Handles one Roushan fight in the relic battle. RequestData sends the team number to the server
 * and opens a wait dialog, and ParseData turns the reply into the fight setup. In mode 0 the reply
 * yields a monster id and Roushan hero states; in any other mode it yields an enemy player summary
 * with that player's heroes, hero states and tech. The enemy and friend lookups read the instance
 * held in DataManager.Instance.mRelicDefendData.mRelicAttackRoushanData, not the object they are
 * called on, so that field must be set before they are used. RelicAttackRoushanResultData reports
 * the outcome and parses the rewards and both teams' states.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class RelicAttackRoushanData : RelicAttackBaseData
{
    /// <summary>
    /// Filled only when Mode is 0; in other modes ParseData leaves it unassigned.
    /// </summary>
    public List<RelicHeroState> RoushanStateList;

    //Request
    public static void RequestData(int pTeam)
    {
        // The request body holds only the team number under key team and is sent as message 16014.
        JSONClass tSendJc = new JSONClass();
        tSendJc["team"] = pTeam;
        NetworkManager.Instance.sendData(16014, tSendJc);
        //等待
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public static RelicAttackRoushanData ParseData(JSONNode pJsonNode)
    {
        RelicAttackRoushanData tData = new RelicAttackRoushanData();

        // These four lists are created before parsing, so they exist even when the matching JSON
        // arrays are empty; the target lists are created only in the non-zero mode branch.
        tData.HeroStateList = new List<RelicHeroState>();
        tData.TechDataList = new List<TechData>();
        tData.DropItemDataList = new List<ResourceData>();
        tData.RuneDataList = new List<RelicRuneData>();
        tData.TeamID = pJsonNode["team"];
        tData.RandSeed = pJsonNode["randSeed"];
        tData.Mode = pJsonNode["mode"];
        // Each array key must be present as a JSON array, or the as-cast yields null and the
        // foreach throws NullReferenceException.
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
        // Mode 0 reads a monster id and the Roushan hero states. Mode 1, for example, skips those
        // and reads the enemy player block instead, leaving MonsterId and RoushanStateList unset.
        if (tData.Mode == 0)
        {
            tData.MonsterId = pJsonNode["monsterId"];
            tData.RoushanStateList = new List<RelicHeroState>();
            JSONArray tRoushanStateList = pJsonNode["roushanStateList"] as JSONArray;
            foreach (JSONNode tNode in tRoushanStateList)
            {
                tData.RoushanStateList.Add(RelicHeroState.ParseData(tNode));
            }
        }
        else
        {
            tData.TargetHeroList = new List<HeroCardUnitData>();
            tData.TargetHeroStateList = new List<RelicHeroState>();
            tData.TargetTechDataList = new List<TechData>();

            // The enemy summary comes from the targetPlayerData object, which is parsed into name,
            // level, avatar and battle power.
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
    /// Finds the first state in the stored instance's TargetHeroStateList whose HeroId matches and
    /// returns its HPRatio, a fraction such as 0.75; no match gives 0.
    /// </summary>
    public override float EmeryHPRatio(int pHeroId)
    {
        // TargetHeroStateList is null in mode 0, so 0 is returned then.
        List<RelicHeroState> tHeroList = DataManager.Instance.mRelicDefendData.mRelicAttackRoushanData.TargetHeroStateList;
        if (tHeroList == null)
            return 0;
        foreach (RelicHeroState tHero in tHeroList)
        {
            if (tHero.HeroId == pHeroId)
                return tHero.HPRatio;
        }
        return 0;
    }

    /// <summary>
    /// Runs the same search as EmeryHPRatio but returns MPRatio, with 0 for a null list or no
    /// match.
    /// </summary>
    public override float EmeryMPRatio(int pHeroId)
    {
        List<RelicHeroState> tHeroList = DataManager.Instance.mRelicDefendData.mRelicAttackRoushanData.TargetHeroStateList;
        if (tHeroList == null)
            return 0;
        foreach (RelicHeroState tHero in tHeroList)
        {
            if (tHero.HeroId == pHeroId)
                return tHero.MPRatio;
        }
        return 0;
    }

    /// <summary>
    /// Returns the first card in the stored instance's TargetHeroList whose heroBaseData.heroId
    /// matches, or null when the list is null or has no match.
    /// </summary>
    public override HeroCardUnitData GetEmeryHeroCardData(int pHeroId)
    {
        List<HeroCardUnitData> tHeroList = DataManager.Instance.mRelicDefendData.mRelicAttackRoushanData.TargetHeroList;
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
    /// Searches the stored instance's TargetHeroList by heroBaseData.heroId and returns the
    /// matching card, or null.
    /// </summary>
    public override HeroCardUnitData GetFriendHeroCardData(int pHeroId)
    {
        List<HeroCardUnitData> tHeroList = DataManager.Instance.mRelicDefendData.mRelicAttackRoushanData.TargetHeroList;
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
}

/// <summary>
/// Holds the outcome of a Roushan fight. RequestData reports the result and both sides' battle
/// points, and ParseData reads honour, score, earned resources, and both teams' revive times and
/// hero states.
/// </summary>
public class RelicAttackRoushanResultData : BaseData
{
    public int Win;
    public long BattleGainHonour;
    public long addBattleHonor;
    public int Team;
    public int RoushanScore;
    public List<ResourceData> EarnItemList;
    public long Team1RebirthTime;
    public long Team2RebirthTime;
    public long Team1RebirthColdTime;
    public long Team2RebirthColdTime;
    public List<RelicHeroState> Team1HeroStateList;
    public List<RelicHeroState> Team2HeroStateList;

    //Request
    public static void RequestData(int pWin, int pStar, int pTeam, int pMode, int pRandSeed, double pRealTime, List<HeroBattlePointData> pFriendBps, List<HeroBattlePointData> pEnemyBps, List<long> pCostRuneList)
    {
        // Each battle point entry is serialized with toJsonClass; the enemy array is sent under
        // roushanStateList, next to the friend array under heroStateList.
        JSONClass tSendJc = new JSONClass();
        JSONArray tFriendArr = new JSONArray();
        foreach (HeroBattlePointData tBpData in pFriendBps)
        {
            tFriendArr.Add(tBpData.toJsonClass());
        }
        JSONArray tEnemyArr = new JSONArray();
        foreach (HeroBattlePointData tBpData in pEnemyBps)
        {
            tEnemyArr.Add(tBpData.toJsonClass());
        }
        tSendJc["win"] = pWin;
        tSendJc["star"] = pStar;
        tSendJc["team"] = pTeam;
        tSendJc["mode"] = pMode;
        tSendJc["randSeed"] = pRandSeed;
        // The cast drops the fraction, so a real time of 12.9 is sent as 12.
        tSendJc["costTime"] = (long)pRealTime;
        tSendJc["heroStateList"] = tFriendArr;
        tSendJc["roushanStateList"] = tEnemyArr;
        // Both battle point lists are also sent as strings from HeroManager.generateBpStr,
        // together with a combined value from getCIA over both lists.
        tSendJc["friendBpStr"] = HeroManager.Instance.generateBpStr(pFriendBps);
        tSendJc["enemyBpStr"] = HeroManager.Instance.generateBpStr(pEnemyBps);
        tSendJc["BpStrCIA"] = HeroManager.Instance.getCIA(pFriendBps, pEnemyBps);
        tSendJc["runeCostIdList"] = JSONArray.FromLongArry(pCostRuneList);
        // Sent as message 16015; no wait dialog is opened here.
        NetworkManager.Instance.sendData(16015, tSendJc);
    }

    public static RelicAttackRoushanResultData ParseData(JSONNode pJsonNode)
    {
        RelicAttackRoushanResultData tData = new RelicAttackRoushanResultData();
        tData.EarnItemList = new List<ResourceData>();
        tData.Win = pJsonNode["win"];
        tData.BattleGainHonour = pJsonNode["battleHonor"];
        tData.addBattleHonor = pJsonNode["addBattleHonor"];
        // The team is read from key Team with a capital T, while the requests write lowercase
        // team.
        tData.Team = pJsonNode["Team"];
        tData.RoushanScore = pJsonNode["roushanScore"];

        JSONArray tEarnItemList = pJsonNode["earnResourceList"] as JSONArray;
        foreach (JSONNode tNode in tEarnItemList)
        {
            tData.EarnItemList.Add(ResourceData.ParseJson(tNode));
        }
        tData.Team1HeroStateList = new List<RelicHeroState>();
        tData.Team2HeroStateList = new List<RelicHeroState>();

        // team1Revive and team2Revive fill the rebirth times, and team1FastReborn and
        // team2FastReborn fill the rebirth cold times.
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
