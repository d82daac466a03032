/*
 * Sends the two hero teams and an optional camp choice for joining the relic defence. It then
 * reads back the camp, the chosen hero, each team's battle power, and each team's hero states and
 * hero card data. The request and the parse are independent static calls; an instance only carries
 * a parsed result.
 */
using UnityEngine;
using SimpleJSON;
using System.Collections.Generic;

public class JoinRelicDefendData : BaseData
{
    //注意:此处为解析后客服端真正使用的数据

    public int CampId; //0 or 1
    public int ChooseHero;
    public int Team1Combat; //战斗力
    public int Team2Combat;
    public List<RelicHeroState> Team1HeroStateList;
    public List<HeroCardUnitData> Team1HeroList;
    public List<RelicHeroState> Team2HeroStateList;
    public List<HeroCardUnitData> Team2HeroList;

    public JoinRelicDefendData()
    {

    }

    //上阵英雄
    public static void RequestData(List<int> pTeam1, List<int> pTeam2, int pCamp)
    {
        JSONClass json = new JSONClass();
        // Any value other than 0 or 1 leaves campId out of the request entirely; for example,
        // pCamp = -1 sends only the two team lists.
        if (pCamp == 0 || pCamp == 1)
        {
            json["campId"] = pCamp;
            Debug.Log("Select Camp:" + pCamp);
        }
        // Team hero IDs are sent as plain int arrays in the order given.
        json["team1HeroList"] = JSONArray.FromIntArry(pTeam1);
        json["team2HeroList"] = JSONArray.FromIntArry(pTeam2);
        Singleton<NetworkManager>.Instance.sendData(16001, json);
    }

    public static JoinRelicDefendData ParseData(JSONNode pJsonNode)
    {
        JoinRelicDefendData joinRelicData = new JoinRelicDefendData();
        joinRelicData.Team1Combat = (int)pJsonNode["team1BattlePower"];
        joinRelicData.Team2Combat = (int)pJsonNode["team2BattlePower"];
        joinRelicData.ChooseHero = (int)pJsonNode["chooseHero"];
        joinRelicData.CampId = (int)pJsonNode["campId"];

        // All four lists are created before reading, so arrays with no elements give empty lists
        // rather than null.
        joinRelicData.Team1HeroStateList = new List<RelicHeroState>();
        joinRelicData.Team1HeroList = new List<HeroCardUnitData>();
        joinRelicData.Team2HeroStateList = new List<RelicHeroState>();
        joinRelicData.Team2HeroList = new List<HeroCardUnitData>();

        JSONArray re1 = pJsonNode["team1HeroStateList"].AsArray;
        foreach (JSONNode relic in re1)
        {
            joinRelicData.Team1HeroStateList.Add(RelicHeroState.ParseData(relic));
        }

        JSONArray team1Heroes = pJsonNode["team1HeroDataList"].AsArray;
        // When AsArray yields null the loop is skipped, leaving this team's card list empty.
        if (team1Heroes != null)
        {
            foreach (JSONNode hero in team1Heroes)
            {
                joinRelicData.Team1HeroList.Add(HeroCardUnitData.parseHeroCardUnitData(hero));
            }
        }

        JSONArray re2 = pJsonNode["team2HeroStateList"].AsArray;
        foreach (JSONNode relic in re2)
        {
            joinRelicData.Team2HeroStateList.Add(RelicHeroState.ParseData(relic));
        }

        JSONArray team2Heroes = pJsonNode["team2HeroDataList"].AsArray;
        if (team2Heroes != null)
        {
            foreach (JSONNode hero in team2Heroes)
            {
                joinRelicData.Team2HeroList.Add(HeroCardUnitData.parseHeroCardUnitData(hero));
            }
        }
        return joinRelicData;
    }
}
