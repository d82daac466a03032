/*
 * Holds both relic teams' combat power, hero states and hero cards, plus ChooseHero, parsed from
 * the reply to request 16002. The static helpers read or replace lists on the instance stored at
 * DataManager's mRelicDefendData.mViewRelicTeamData. UpdateData takes those lists from a
 * JoinRelicDefendData, and UpdateTeamStateList swaps in new state lists. The HP and MP lookups
 * search team 1 before team 2. Hero card lists are sorted with HeroCardUnitData.compareHeroCard
 * after each parse or UpdateData call.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;


/// <summary>
/// 捍卫遗迹数据
/// </summary>
public class ViewRelicTeamData : BaseData
{

    /// <summary>
    /// Read from "chooseHero" and replaced by UpdateData; nothing here interprets the value.
    /// </summary>
    public int ChooseHero;

    /// <summary>
    /// 队伍1 的	战力
    /// </summary>
    public int Team1Combat;

    /// <summary>
    /// 队伍2 的	战力
    /// </summary>
    public int Team2Combat;

    /// <summary>
    /// 队伍1 英雄状态
    /// </summary>
    public System.Collections.Generic.List<RelicHeroState> Team1HeroStateList;

    /// <summary>
    /// 队伍1 英雄
    /// </summary>
    public System.Collections.Generic.List<HeroCardUnitData> Team1HeroList;

    /// <summary>
    /// 队伍2 英雄状态
    /// </summary>
    public System.Collections.Generic.List<RelicHeroState> Team2HeroStateList;

    /// <summary>
    /// 队伍2 英雄
    /// </summary>
    public System.Collections.Generic.List<HeroCardUnitData> Team2HeroList;

    public ViewRelicTeamData()
    {
    }

    public static void RequestData()
    {
        Singleton<NetworkManager>.Instance.sendData(16002, null);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public static ViewRelicTeamData ParseData(SimpleJSON.JSONNode pJsonNode)
    {
        ViewRelicTeamData tViewRelicDefendData = new ViewRelicTeamData();
        // All four lists are created before reading, so an absent hero-card array still leaves an
        // empty list to sort.
        tViewRelicDefendData.Team1HeroStateList = new System.Collections.Generic.List<RelicHeroState>();
        tViewRelicDefendData.Team1HeroList = new System.Collections.Generic.List<HeroCardUnitData>();
        tViewRelicDefendData.Team2HeroStateList = new System.Collections.Generic.List<RelicHeroState>();
        tViewRelicDefendData.Team2HeroList = new System.Collections.Generic.List<HeroCardUnitData>();
        // Combat values are set only by this parse; UpdateData does not touch them.
        tViewRelicDefendData.Team1Combat = pJsonNode["team1BattlePower"];
        tViewRelicDefendData.Team2Combat = pJsonNode["team2BattlePower"];
        tViewRelicDefendData.ChooseHero = pJsonNode["chooseHero"];

        SimpleJSON.JSONArray tTeam1HeroStateListArray = pJsonNode["team1HeroStateList"].AsArray;
        foreach (SimpleJSON.JSONNode tHeroStateNode in tTeam1HeroStateListArray)
        {
            tViewRelicDefendData.Team1HeroStateList.Add(RelicHeroState.ParseData(tHeroStateNode));
        }

        SimpleJSON.JSONArray tTeam1HeroListArray = pJsonNode["team1HeroDataList"].AsArray;
        // The null check lets a missing "team1HeroDataList" leave Team1HeroList empty.
        if (tTeam1HeroListArray != null)
        {
            foreach (SimpleJSON.JSONNode tHeroCardUnitDataNode in tTeam1HeroListArray)
            {
                tViewRelicDefendData.Team1HeroList.Add(HeroCardUnitData.parseHeroCardUnitData(tHeroCardUnitDataNode));
            }
        }
        // Sorted after all cards are added; the order comes from HeroCardUnitData.compareHeroCard.
        tViewRelicDefendData.Team1HeroList.Sort(HeroCardUnitData.compareHeroCard);

        SimpleJSON.JSONArray tTeam2HeroStateListArray = pJsonNode["team2HeroStateList"].AsArray;
        foreach (SimpleJSON.JSONNode tHeroStateNode in tTeam2HeroStateListArray)
        {
            tViewRelicDefendData.Team2HeroStateList.Add(RelicHeroState.ParseData(tHeroStateNode));
        }

        SimpleJSON.JSONArray tTeam2HeroListArray = pJsonNode["team2HeroDataList"].AsArray;
        // Team 2 cards follow the same null-checked parse and sort as team 1.
        if (tTeam2HeroListArray != null)
        {
            foreach (SimpleJSON.JSONNode tHeroCardUnitDataNode in tTeam2HeroListArray)
            {
                tViewRelicDefendData.Team2HeroList.Add(HeroCardUnitData.parseHeroCardUnitData(tHeroCardUnitDataNode));

            }
        }
        tViewRelicDefendData.Team2HeroList.Sort(HeroCardUnitData.compareHeroCard);

        return tViewRelicDefendData;
    }

    public static ViewRelicTeamData UpdateData(JoinRelicDefendData tData)
    {
        ViewRelicTeamData tViewRelicTeamData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData;
        // Returns null without changing anything when either the stored team data or tData is
        // missing, so callers get null in both cases.
        if (tViewRelicTeamData == null || tData == null)
        {
            return null;
        }
        tViewRelicTeamData.ChooseHero = tData.ChooseHero;
        // The lists are taken by reference, not copied. Sorting here therefore also reorders
        // tData's own lists, and later changes through either object show in both.
        tViewRelicTeamData.Team1HeroList = tData.Team1HeroList;
        tViewRelicTeamData.Team1HeroList.Sort(HeroCardUnitData.compareHeroCard);
        tViewRelicTeamData.Team1HeroStateList = tData.Team1HeroStateList;
        tViewRelicTeamData.Team2HeroList = tData.Team2HeroList;
        tViewRelicTeamData.Team2HeroList.Sort(HeroCardUnitData.compareHeroCard);
        tViewRelicTeamData.Team2HeroStateList = tData.Team2HeroStateList;
        return tViewRelicTeamData;
    }

    public static ViewRelicTeamData UpdateTeamStateList(List<RelicHeroState> pTeam1StateList, List<RelicHeroState> pTeam2StateList)
    {
        ViewRelicTeamData tViewRelicTeamData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData;
        // Replaces both state lists by reference on the stored instance. Hero cards, combat values
        // and ChooseHero are left unchanged.
        tViewRelicTeamData.Team1HeroStateList = pTeam1StateList;
        tViewRelicTeamData.Team2HeroStateList = pTeam2StateList;
        return tViewRelicTeamData;
    }

    /// <summary>
    /// 得到英雄的 HP
    /// </summary>
    /// <param name="pHeroId"></param>
    /// <returns></returns>
    public static float GetHeroHPRatio(int pHeroId)
    {
        ViewRelicTeamData tViewRelicTeamData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData;
        // Searches team 1 first, then team 2, and returns the first matching HPRatio, so team 1's
        // entry wins if both teams hold the same id. A hero found in neither list gives 0, the
        // same value as a hero with no HP left.
        foreach (RelicHeroState tState in tViewRelicTeamData.Team1HeroStateList)
        {
            if (tState.HeroId == pHeroId)
            {
                return tState.HPRatio;
            }
        }
        foreach (RelicHeroState tState in tViewRelicTeamData.Team2HeroStateList)
        {
            if (tState.HeroId == pHeroId)
            {
                return  tState.HPRatio;
            }
        }
        return 0.0f ;
    }
    /// <summary>
    /// Same lookup as GetHeroHPRatio, but for MPRatio: team 1 before team 2, first match wins, and
    /// 0 when the hero is not found.
    /// </summary>
    public static float GetHeroMPRatio(int pHeroId)
    {
        ViewRelicTeamData tViewRelicTeamData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData;
        foreach (RelicHeroState tState in tViewRelicTeamData.Team1HeroStateList)
        {
            if (tState.HeroId == pHeroId)
            {
                return tState.MPRatio;
            }
        }
        foreach (RelicHeroState tState in tViewRelicTeamData.Team2HeroStateList)
        {
            if (tState.HeroId == pHeroId)
            {
                return tState.MPRatio;
            }
        }
        return 0.0f;
    }
}
