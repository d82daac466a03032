/*
 * Sends the level ID and the chosen hero IDs that start a battle under code 4002, and parses the
 * reply into normal and boss drop lists, a random seed and an energy value.
 */
using System.Collections.Generic;
using SimpleJSON;

public class BattleStartData : BaseData
{
    public List<ResourceData> normalDrops;
    public List<ResourceData> bossDrops;
    public int randomSeed;
	public int Energy;

	public BattleStartData()
    {

    }


    public static void requestBattleStartData(int pLevelID, List<int> pHeros)
    {
        SimpleJSON.JSONClass tJson = new SimpleJSON.JSONClass();
        tJson["levelId"] = pLevelID;
        // Hero IDs are sent as a JSON array in the order of pHeros; an empty list sends an empty
        // array.
        SimpleJSON.JSONArray tHerosArray = new SimpleJSON.JSONArray();
        foreach (int tHeroID in pHeros)
        {
            SimpleJSON.JSONData tHeroData = new SimpleJSON.JSONData(tHeroID);
            tHerosArray.Add(tHeroData);
        }
        tJson["heroIds"] = tHerosArray;

        Singleton<NetworkManager>.Instance.sendData(4002, tJson);
    }

    public static BattleStartData parseBattleStartData(SimpleJSON.JSONNode pJsonNode)
    {
        BattleStartData tData = new BattleStartData();
        // Both drop arrays are cast directly, so normalDropList and bossDropList must arrive as
        // arrays.
        JSONArray tArray = (JSONArray)pJsonNode["normalDropList"];
        tData.normalDrops = new List<ResourceData>();
        foreach (JSONNode tNode in tArray)
        {
            tData.normalDrops.Add(ResourceData.ParseJson(tNode));
        }
        JSONArray tBossArray = (JSONArray)pJsonNode["bossDropList"];
        tData.bossDrops = new List<ResourceData>();
        foreach (JSONNode tNode in tBossArray)
        {
            tData.bossDrops.Add(ResourceData.ParseJson(tNode));
        }
        tData.randomSeed = (int)pJsonNode["randSeed"];
		// Energy is read from the tiLi key, the same key PlayerBaseData uses for energy.
		tData.Energy = (int)pJsonNode["tiLi"];
		return tData;
    }
}
