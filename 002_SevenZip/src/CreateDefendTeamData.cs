/*
 * Covers the arena's defence side and the player's own arena state. CreateDefendTeamData sends a
 * new defending lineup and parses the reply. PlayerCompeteData parses the full arena info and also
 * serves as the cached copy in DataManager, which its Update methods change in place.
 * DefendLogData reads the fights fought against the player's defence, and SeasonData and ArenaData
 * are nested inside both replies. UpdateDefendTeam and UpdateLeftChallengeTime need a
 * PlayerCompeteData already stored, while UpdatePlayerCompeteData creates and stores one when none
 * exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class CreateDefendTeamData : BaseData
{
    public ArenaData ArenData;
    public SeasonData SeasonData;
    public List<int> DefendHeroList;
    public int CombatValue;
    public List<ChallengeData> ChallengeList;
    public int buyChallengeTimes;

    public static void RequestCreateDefendTeam(List<int> defendTeam)
    {
        SimpleJSON.JSONClass tJsonNode = new SimpleJSON.JSONClass();
        SimpleJSON.JSONArray tJsonArr = new SimpleJSON.JSONArray();
        // Hero ids are sent under lineupHeroIds in the order given.
        foreach (int heroId in defendTeam)
        {
            SimpleJSON.JSONData item = new SimpleJSON.JSONData(heroId);
            tJsonArr.Add(item);
        }

        tJsonNode["lineupHeroIds"] = tJsonArr;

        Singleton<NetworkManager>.Instance.sendData(CMDs.CREATE_DEFEND_TEAM, tJsonNode);
    }

    public static CreateDefendTeamData ParseCreateDefendTeamData(SimpleJSON.JSONNode tJsonNode)
    {
        CreateDefendTeamData tData = new CreateDefendTeamData();
        tData.ArenData = ArenaData.ParseArenaData(tJsonNode["arenaData"]);
        tData.SeasonData = SeasonData.ParseSeasonData(tJsonNode["seasonData"]);
        // The lineup array is converted to int[] and copied into a new list owned by this object.
        int[] arr = (int[])tJsonNode["lineupHeroIds"];
        tData.DefendHeroList = new List<int>(arr);
        tData.CombatValue = tJsonNode["battlePower"];
        // Only this parser sorts the lineup, using HeroDataStore.compareHero;
        // ParsePlayerCompeteData keeps the server order.
        tData.DefendHeroList.Sort(HeroDataStore.compareHero);

        tData.ChallengeList = new List<ChallengeData>();

        // Opponents reuse ChallengeData.ParseChallengeData, so they have the same shape as the
        // challenger list.
        SimpleJSON.JSONArray tChallengeDataArray = tJsonNode["challengeDataList"] as SimpleJSON.JSONArray;
        foreach (SimpleJSON.JSONNode tChallengeDataJson in tChallengeDataArray)
        {
            tData.ChallengeList.Add(ChallengeData.ParseChallengeData(tChallengeDataJson));
        }
        tData.buyChallengeTimes = tJsonNode["buyChallenge"];
        return tData;
    }
}


public class DefendLogData : BaseData
{
    public List<BattleData> BattleDataList;

    public static void RequestDefendLogData()
    {

        // DEFEND_LOG is sent with no payload.
        Singleton<NetworkManager>.Instance.sendData(CMDs.DEFEND_LOG, null);
    }

    public static DefendLogData ParseDefendLogData(SimpleJSON.JSONNode tJsonNode)
    {
        DefendLogData tData = new DefendLogData();
        tData.BattleDataList = new List<BattleData>();

        SimpleJSON.JSONArray tBattleDataArray = tJsonNode["battleDataList"] as SimpleJSON.JSONArray;
        foreach (SimpleJSON.JSONNode tBattleDataJson in tBattleDataArray)
        {
            tData.BattleDataList.Add(BattleData.ParseBattleData(tBattleDataJson));
        }

        return tData;
    }
}

public class BattleData
{
    public long TargetId;
    public int Level;
    public string PlayerName;
    public string Avatar;
    public int Score;
    public int CombatValue;
    public long RevengeId;
    public int IsRevenge;
    public int ScoreChange;
    public long BattleTime;

    public static BattleData ParseBattleData(SimpleJSON.JSONNode tJsonNode)
    {
        // RevengeId and BattleTime are read as long, while IsRevenge keeps the raw integer from
        // the revenge key.
        return new BattleData()
        {
            TargetId = (long)tJsonNode["targetId"],
            Level = tJsonNode["level"],
            PlayerName = tJsonNode["playerName"],
            Avatar = tJsonNode["avatar"],
            Score = tJsonNode["score"],
            CombatValue = tJsonNode["battlePower"],
            RevengeId = (long)tJsonNode["revengeId"],
            IsRevenge = tJsonNode["revenge"],
            ScoreChange = tJsonNode["scoreChange"],
            BattleTime = (long)tJsonNode["battleTime"],
        };
    }
}


public class PlayerCompeteData : BaseData
{
    public ArenaData ArenaData;
    public SeasonData SeasonData;
    public List<int> DefendHeroList;
    public int CombatValue;
    public List<ChallengeData> ChallengeList;
    public int buyChallengeTimes;
    public int refreshGolden;

    public static void RequestPlayerCompeteData()
    {
        Singleton<NetworkManager>.Instance.sendData(CMDs.PLAYER_COMPETE_INFO, null);
    }

    public static PlayerCompeteData ParsePlayerCompeteData(SimpleJSON.JSONNode tJsonNode)
    {
        PlayerCompeteData tData = new PlayerCompeteData();
        tData.ChallengeList = new List<ChallengeData>();
        tData.ArenaData = ArenaData.ParseArenaData(tJsonNode["arenaData"]);
        tData.SeasonData = SeasonData.ParseSeasonData(tJsonNode["seasonData"]);
        tData.CombatValue = tJsonNode["battlePower"];


        // The lineup is converted the same way as in the create reply but is not sorted.
        int[] defendteamdata = (int[])tJsonNode["lineupHeroIds"];
        tData.DefendHeroList = new List<int>(defendteamdata);

        SimpleJSON.JSONArray tChallengeDataArray = tJsonNode["challengeDataList"] as SimpleJSON.JSONArray;
        foreach (SimpleJSON.JSONNode tChallengeDataJson in tChallengeDataArray)
        {
            tData.ChallengeList.Add(ChallengeData.ParseChallengeData(tChallengeDataJson));
        }
        tData.buyChallengeTimes = tJsonNode["buyChallenge"];
        // refreshGolden is read from the refreshGolen key.
        tData.refreshGolden = tJsonNode["refreshGolen"];
        return tData;
    }

    /// <summary>
    /// Overwrites the lineup and combat value on the stored instance and returns that same object.
    /// The list is stored by reference, so later changes to newTeam show up here as well.
    /// </summary>
    public static PlayerCompeteData UpdateDefendTeam(List<int> newTeam, int combatValue)
    {
        PlayerCompeteData tData = Singleton<DataManager>.Instance.getData<PlayerCompeteData>();
        tData.DefendHeroList = newTeam;
        tData.CombatValue = combatValue;
        return tData;
    }

    /// <summary>
    /// Merges a create-team reply into the cached arena data. When none is stored, a new instance
    /// is built and registered with setData; otherwise the stored one is updated in place. Only
    /// ArenaData, DefendHeroList and CombatValue are copied, so SeasonData, ChallengeList and
    /// buyChallengeTimes keep their cached values, or stay unset on a new instance.
    /// </summary>
    public static PlayerCompeteData UpdatePlayerCompeteData(CreateDefendTeamData tData)
    {
        PlayerCompeteData pTeamData = Singleton<DataManager>.Instance.getData<PlayerCompeteData>();

        if (pTeamData == null)
        {
            PlayerCompeteData newTeam = new PlayerCompeteData();
            newTeam.ArenaData = tData.ArenData;
            // The list is shared with the CreateDefendTeamData, not copied.
            newTeam.DefendHeroList = tData.DefendHeroList;
            newTeam.CombatValue = tData.CombatValue;
            Singleton<DataManager>.Instance.setData<PlayerCompeteData>(newTeam);
            return newTeam;
        }
        else
        {
            pTeamData.ArenaData = tData.ArenData;
            pTeamData.DefendHeroList = tData.DefendHeroList;
            pTeamData.CombatValue = tData.CombatValue;
            return pTeamData;

        }
    }

    /// <summary>
    /// Writes the given count into buyChallengeTimes on the cached instance and returns that
    /// instance.
    /// </summary>
    public static PlayerCompeteData UpdateLeftChallengeTime(int leftTime)
    {
        PlayerCompeteData tPCData = Singleton<DataManager>.Instance.getData<PlayerCompeteData>();
        tPCData.buyChallengeTimes = leftTime;
        return tPCData;
    }
}

public class SeasonData
{
    public long seasonTime;

    public static SeasonData ParseSeasonData(SimpleJSON.JSONNode tJsonNode)
    {
        SeasonData tData = new SeasonData();
        // remainTime is kept as received.
        tData.seasonTime = (long)tJsonNode["remainTime"];
        return tData;
    }
}

//竞技场自身数据
public class ArenaData
{
    public int Score;
    public long ProtectTime;
    public int Rank;

    public static ArenaData ParseArenaData(SimpleJSON.JSONNode tJsonNode)
    {
        return new ArenaData()
        {
            Score = tJsonNode["score"],
            ProtectTime = (long)tJsonNode["protectTime"],
            Rank = tJsonNode["rank"],
        };
    }
}
