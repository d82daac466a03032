/*
 * Defines AccountHeroExp, a pair of hero ID and experience parsed from JSON. Also defines
 * CrusadeEndData, which sends a finished crusade battle with code 11004 and parses the reply.
 * Unlike BattleEndData, only gold, player experience and extra gold are read from the reply, and
 * getExpOfHeroID returns 0 for every hero.
 */
using System.Collections.Generic;
using SimpleJSON;

/// 
/// 战役结束发送的消息数据
/// 
public class AccountHeroExp
{
    public int heroID;
    public int heroExp;

    public AccountHeroExp()
    {

    }

    /// <summary>
    /// BattleEndData also uses this parser for each heroExpList entry.
    /// </summary>
    public static AccountHeroExp parseCrusadeHeroExp(JSONNode pJsonNode)
    {
        AccountHeroExp tData = new AccountHeroExp();
        tData.heroID = (int)pJsonNode["heroId"];
        tData.heroExp = (int)pJsonNode["heroExp"];
        return tData;
    }
}

public class CrusadeEndData : BaseData
{
    public long gold;
    public long playerAddExp;
    public int extraGold;
    public CrusadeEndData()
    {

    }
    public static void requestCrusadeEndData(int pResult, int pStar, int pRandomSeed, double pRealTime, List<HeroBattlePointData> pFriendBps, List<HeroBattlePointData> pEnemyBps)
    {
        SimpleJSON.JSONClass tJson = new SimpleJSON.JSONClass();
        // Each side's battle-point data is sent twice. It goes once as per-hero objects from
        // toJsonClass under heroStateList and targetHeroStateList, and once as HeroManager
        // strings, along with the same fields BattleEndData sends.
        SimpleJSON.JSONArray tFriendHeroData = new SimpleJSON.JSONArray();
        foreach (HeroBattlePointData data in pFriendBps)
        {
            tFriendHeroData.Add(data.toJsonClass());
        }
        SimpleJSON.JSONArray tEnemyHeroData = new SimpleJSON.JSONArray();
        foreach (HeroBattlePointData data in pEnemyBps)
        {
            tEnemyHeroData.Add(data.toJsonClass());
        }
        tJson["win"] = pResult;
        tJson["star"] = pStar;
        tJson["randSeed"] = pRandomSeed;
        tJson["costTime"] = (long)pRealTime;
        tJson["heroStateList"] = tFriendHeroData;
        tJson["targetHeroStateList"] = tEnemyHeroData;
        tJson["friendBpStr"] = Singleton<HeroManager>.Instance.generateBpStr(pFriendBps);
        tJson["enemyBpStr"] = Singleton<HeroManager>.Instance.generateBpStr(pEnemyBps);
        tJson["BpStrCIA"] = Singleton<HeroManager>.Instance.getCIA(pFriendBps, pEnemyBps);
        Singleton<NetworkManager>.Instance.sendData(11004, tJson);
    }

    public static CrusadeEndData parseCrusadeEndData(SimpleJSON.JSONNode pJsonNode)
    {
        CrusadeEndData tData = new CrusadeEndData();
        // Gold is read from the golden key, not the gold key that BattleEndData reads.
        tData.gold = (long)pJsonNode["golden"];
        tData.playerAddExp = (long)pJsonNode["playerExp"];
        tData.extraGold = (int)pJsonNode["extraGold"];
        return tData;
    }

    //战役的数据结构修改需要对现有战斗进行修改，这个接口暂时作为兼容
    public static int getExpOfHeroID(int pHeroID)
    {
        return 0;
    }

}
