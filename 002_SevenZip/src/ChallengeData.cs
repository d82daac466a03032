/*
 * Holds the client side of arena challenges. Three classes pair a static Request method, which
 * sends one CMDs command through NetworkManager, with a static Parse method that turns the
 * server's JSON reply into a data object. BuyChallengeData covers buying extra challenges,
 * ChallengeResultData reports a finished fight and reads the score and rank change, and
 * ChallengerListData reads the opponents, each one built by ChallengeData.ParseChallengeData. No
 * parse method here stores its result; the caller keeps it.
 */
using System.Collections.Generic;

public class BuyChallengeData : BaseData
{
    public int buyChallengeTime;
    public int costDiamonds;
    public List<ItemData> earnItemList;
    public long NowDaimond;

    public static void RequestBuyChallengeData()
    {
        // Unlike the coin and energy purchases, this sends BUY_CHALLENGE without opening the wait
        // window.
        Singleton<NetworkManager>.Instance.sendData(CMDs.BUY_CHALLENGE, null);
    }

    public static BuyChallengeData ParseBuyChallengeData(SimpleJSON.JSONNode pJsonNode)
    {
        BuyChallengeData tData = new BuyChallengeData();
        tData.buyChallengeTime = pJsonNode["buyChallenge"];
        tData.costDiamonds = pJsonNode["costDiamonds"];
        tData.NowDaimond = pJsonNode["diamond"];
        tData.earnItemList = new List<ItemData>();
        // earnItemList is expected as a JSON array; each element goes through ItemData.ParseJson
        // and keeps the server order.
        SimpleJSON.JSONArray tItemDataArray = pJsonNode["earnItemList"] as SimpleJSON.JSONArray;
        foreach(SimpleJSON.JSONNode tItemDataJson in tItemDataArray)
        {
            tData.earnItemList.Add(ItemData.ParseJson(tItemDataJson));
        }
        return tData;
    }
}

public class ChallengeResultData : BaseData
{
    public int ScoreChange;
    public int EarnDiamond;
    public int Rank;

    public static void RequestChallengeResultData(long target, int beAttackWin, int star, double pRealTime, List<HeroBattlePointData> pFriendBps, List<HeroBattlePointData> pEnemyBps)
    {
        SimpleJSON.JSONClass tJsonNode = new SimpleJSON.JSONClass();
        tJsonNode["targetId"] = target;
        tJsonNode["attackWin"] = beAttackWin;
        tJsonNode["star"] = star;
		// The battle time is truncated to a whole number, not rounded: 12.9 becomes 12.
		tJsonNode["costTime"] = (long)pRealTime;
		// HeroManager encodes each team's battle point list, and BpStrCIA is computed from the
		// same two lists.
		tJsonNode["friendBpStr"] = Singleton<HeroManager>.Instance.generateBpStr(pFriendBps);
		tJsonNode["enemyBpStr"] = Singleton<HeroManager>.Instance.generateBpStr(pEnemyBps);
		tJsonNode["BpStrCIA"] = Singleton<HeroManager>.Instance.getCIA(pFriendBps, pEnemyBps);
        Singleton<NetworkManager>.Instance.sendData(CMDs.CHALLENGE_RESULT, tJsonNode);
    }

    public static ChallengeResultData ParseChallengeResulteData(SimpleJSON.JSONNode tJsonNode)
    {
        return new ChallengeResultData()
        {
            ScoreChange = tJsonNode["scoreChange"],
            EarnDiamond = tJsonNode["earnDiamond"],
            Rank = tJsonNode["rank"],
        };
    }
}

public class ChallengerListData : BaseData
{
    public List<ChallengeData> ChallengeList;
    public long tGolden;

    public static void RequestChallengePlayerListData()
    {
        Singleton<NetworkManager>.Instance.sendData(CMDs.CHALLENGE_PLATERLIST, null);
    }

    public static ChallengerListData ParseChallengePlayerList(SimpleJSON.JSONNode tJsonNode)
    {
        ChallengerListData tData = new ChallengerListData();
        tData.ChallengeList = new List<ChallengeData>();
        // The golden value is read alongside the list; opponents keep the order the server sent.
        tData.tGolden = (long)tJsonNode["golden"];
        SimpleJSON.JSONArray tChallengeDataArray = tJsonNode["challengeDataList"] as SimpleJSON.JSONArray;
        foreach (SimpleJSON.JSONNode tChallengeDataJson in tChallengeDataArray)
        {
            tData.ChallengeList.Add(ChallengeData.ParseChallengeData(tChallengeDataJson));
        }

        return tData;
    }

}

public class ChallengeData
{
    public long TargetId;
    public int Level;
    public string PlayerName;
    public string Avatar;
    public int Score;
    public int CombatValue;

    /// <summary>
    /// Builds one opponent entry; the same parser is used for the challenge lists in the defend
    /// team and arena info replies.
    /// </summary>
    public static ChallengeData ParseChallengeData(SimpleJSON.JSONNode tJsonNode)
    {
        return new ChallengeData()
        {
            TargetId = (long)tJsonNode["targetId"],
            Level = tJsonNode["level"],
            PlayerName = tJsonNode["playerName"],
            Avatar = tJsonNode["avatar"],
            Score = tJsonNode["score"],
            CombatValue = tJsonNode["battlePower"],
        };
    }
}
