/*
 * Parses an MVP's profile, kill count, honour, and both teams' battle power and hero lists. Each
 * hero is a RelicHeroInfo that can be copied into a HeroBaseData.
 */
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

public class RelicHeroInfo
{
    public int HeroId;
    public int HeroLevel;
    public int Quality;
    public int Star;
    public int AvatarId;
    public RelicHeroInfo() { }

    public static RelicHeroInfo ParseData(JSONNode pJsonNode)
    {
        RelicHeroInfo tData = new RelicHeroInfo();
        tData.HeroId = pJsonNode["heroId"];
        tData.HeroLevel = pJsonNode["heroLevel"];
        tData.Quality = pJsonNode["quality"];
        tData.Star = pJsonNode["star"];
        // The avatar id is read from key model.
        tData.AvatarId = pJsonNode["model"];
        return tData;
    }

    /// <summary>
    /// Copies id, level, quality, star and avatar into a new HeroBaseData; the other HeroBaseData
    /// fields keep their defaults.
    /// </summary>
    public HeroBaseData ToBaseHeroData()
    {
        HeroBaseData tHeroData = new HeroBaseData();
        tHeroData.heroId = HeroId;
        tHeroData.heroLevel = HeroLevel;
        tHeroData.quality = Quality;
        tHeroData.star = Star;
        tHeroData.avatarIndex = AvatarId;
        return tHeroData;
    }
}


public class RelicMVPInfo
{
    public string Name;
    public int Level;
    public string Icon;
    public int KillCount;
    public int Honour;
    public int Team1Combat;
    public int Team2Combat;
    public List<RelicHeroInfo> Team1HeroList;
    public List<RelicHeroInfo> Team2HeroList;

    public RelicMVPInfo() { }

    public static RelicMVPInfo ParseData(JSONNode pJsonNode)
    {
        RelicMVPInfo tData = new RelicMVPInfo();
        // Both hero lists are created first, so they are empty rather than null when the arrays
        // have no entries.
        tData.Team1HeroList = new List<RelicHeroInfo>();
        tData.Team2HeroList = new List<RelicHeroInfo>();

        tData.Name = pJsonNode["name"];
        tData.Level = pJsonNode["level"];
        tData.Icon = pJsonNode["avatar"];
        tData.KillCount = pJsonNode["kill"];
        tData.Honour = pJsonNode["honor"];
        tData.Team1Combat = pJsonNode["team1BattlePower"];
        tData.Team2Combat = pJsonNode["team2BattlePower"];

        // These are direct casts, not as-casts, so a node that is not a JSONArray throws
        // InvalidCastException here. A null node passes the cast, and the foreach then throws
        // NullReferenceException.
        JSONArray tHeroTeam1List = (JSONArray)pJsonNode["team1HeroList"];
        foreach (JSONNode tNode in tHeroTeam1List)
        {
            tData.Team1HeroList.Add(RelicHeroInfo.ParseData(tNode));
        }
        JSONArray tHeroTeam2List = (JSONArray)pJsonNode["team2HeroList"];
        foreach (JSONNode tNode in tHeroTeam2List)
        {
            tData.Team2HeroList.Add(RelicHeroInfo.ParseData(tNode));
        }

        return tData;
    }
}
