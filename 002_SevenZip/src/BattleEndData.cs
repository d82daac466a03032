/*
 * Builds the battle-end message sent to the server and turns the server's reply into a
 * BattleEndData. The reply carries gold, experience, per-hero experience, newly opened fight IDs,
 * dropped resources and a player snapshot. getExpOfHeroID does not take a parsed instance; it
 * reads hero experience from the BattleEndData that DataManager returns.
 */
using System.Collections.Generic;
using SimpleJSON;

//战斗结束发送的消息数据
public class BattleEndData : BaseData
{
	public int gold; //金币
	public int playerAddExp; //人物增加的经验
	public int extraGold; // 额外获得  
	public List<AccountHeroExp> currentHeroExps;//战斗获得的英雄经验
	public List<int> openedFightIDs; //新开的副本列表
	public List<ResourceData> dropItems; //掉落的道具
	public PlayerBaseData PlayerBaseData;
	
	public BattleEndData()
	{

	}

	//向服务器发送消息
	public static void requestBattleEndData(int pResult, int pStar, int pRamdomSeed, double pRealTime, List<HeroBattlePointData> pFriendBps, List<HeroBattlePointData> pEnemyBps)
	{
        // Result, star count, random seed and elapsed time are sent together with two battle-point
        // strings and a BpStrCIA value, all built by HeroManager from the friendly and enemy
        // lists.
        SimpleJSON.JSONClass tJson = new SimpleJSON.JSONClass();
        tJson["win"] = pResult;
        tJson["star"] = pStar;
        tJson["randSeed"] = pRamdomSeed;
        // The cast truncates toward zero, so 12.9 becomes 12.
        tJson["costTime"] = (long)pRealTime;
        tJson["friendBpStr"] = Singleton<HeroManager>.Instance.generateBpStr(pFriendBps);
        tJson["enemyBpStr"] = Singleton<HeroManager>.Instance.generateBpStr(pEnemyBps);
        tJson["BpStrCIA"] = Singleton<HeroManager>.Instance.getCIA(pFriendBps, pEnemyBps);

        Singleton<NetworkManager>.Instance.sendData(4003, tJson);
	}

	//接收消息
	public static BattleEndData parseBattleEndData(SimpleJSON.JSONNode pJsonNode)
	{
		BattleEndData tData = new BattleEndData();
        tData.gold = (int)pJsonNode["gold"];
        tData.playerAddExp = (int)pJsonNode["playerExp"];
        tData.extraGold = (int)pJsonNode["extraGold"];
        tData.currentHeroExps = new List<AccountHeroExp>();
		// heroExpList, openLevels and earnResourceList are cast directly to JSONArray, so each
		// must arrive as an array for parsing to finish.
		JSONArray heroExpArray=(JSONArray) pJsonNode["heroExpList"];
		foreach(JSONNode heroExpNode in heroExpArray)
		{
			tData.currentHeroExps.Add(AccountHeroExp.parseCrusadeHeroExp(heroExpNode));
		}
        JSONArray tArray = (JSONArray)pJsonNode["openLevels"];
        tData.openedFightIDs = new List<int>();
        foreach (JSONNode tNode in tArray)
        {
            tData.openedFightIDs.Add((int)tNode);
        }
        JSONArray tDropArray = (JSONArray)pJsonNode["earnResourceList"];
        tData.dropItems = new List<ResourceData>();
        foreach (JSONNode item in tDropArray)
        {
            tData.dropItems.Add(ResourceData.ParseJson(item));
        }

	    // global:: selects the type rather than the field that has the same name, PlayerBaseData.
	    tData.PlayerBaseData = global::PlayerBaseData.ParseBaseData(pJsonNode["playerData"]);
		return tData;
	}

    public static int getExpOfHeroID(int pHeroID)
    {
        // Uses the first entry with a matching heroID; a hero with no entry yields 0.
        AccountHeroExp tData = Singleton<DataManager>.Instance.getData<BattleEndData>().currentHeroExps.Find(obj => obj.heroID == pHeroID);
        if (tData != null)
        {
            return tData.heroExp;
        }
        return 0;
    }
}
