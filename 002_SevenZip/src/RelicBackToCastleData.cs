/*
 * Handles returning a team to the castle. RequestData sends the team number as message 16004 and
 * opens a wait dialog, and ParseData reads the total honour plus both teams' revive times and hero
 * states from the reply.
 */
using SimpleJSON;
using System.Collections.Generic;
using UnityEngine;

public class RelicBackToCastleData:BaseData {

    public int BattlerHonor;
    public long Team1RebirthTime;
    public long Team2RebirthTime;
    public long Team1RebirthColdTime;
    public long Team2RebirthColdTime;
    public List<RelicHeroState> Team1HeroStateList;
    public List<RelicHeroState> Team2HeroStateList;

    //Request
    public static void RequestData(int tTeamId)
    {
        JSONClass tSendJc = new JSONClass();
        tSendJc["team"] = tTeamId;
        NetworkManager.Instance.sendData(16004, tSendJc);
        //等待
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public static RelicBackToCastleData ParseData(JSONNode pJsonNode)
    {
        RelicBackToCastleData tData = new RelicBackToCastleData();
        tData.Team1HeroStateList = new List<RelicHeroState>();
        tData.Team2HeroStateList = new List<RelicHeroState>();

        // The int field BattlerHonor takes the value of key totalHonor.
        tData.BattlerHonor = pJsonNode["totalHonor"];
        // The revive keys fill the rebirth times and the fast-reborn keys fill the rebirth cold
        // times.
        tData.Team1RebirthTime = pJsonNode["team1Revive"];
        tData.Team2RebirthTime = pJsonNode["team2Revive"];
        tData.Team1RebirthColdTime = pJsonNode["team1FastReborn"];
        tData.Team2RebirthColdTime = pJsonNode["team2FastReborn"];

        // Both state arrays must be present as JSON arrays, or the as-cast gives null and the
        // foreach throws.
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
