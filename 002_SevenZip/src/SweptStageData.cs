/*
 * Sends sweep requests and turns the sweep reply into the player's gains. ParseSweptData works out
 * experience and gold gains by comparing the reply's player data with
 * PlayerDetailData.getCurrent(), so it must run before the local player data is replaced. It then
 * collects earned resources, earned items and consumed items into separate lists.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;

public class SweptStageData : BaseData
{	
	
	public long GainExp;
	public long GainGold;
	public int extraGold;
	public List<ResourceData> levelItems;
	public List<ItemData> otherItems;
    public PlayerBaseData playerData;
    public StageLevelData strongHoldData;
    public List<ItemData> costItems;

    public int freeSweptCount;
    

    public SweptStageData(){
	}

    public static void RequestSweptLevel(int fightId)
    {
        JSONClass jsonObject = new JSONClass();
        jsonObject["levelId"] = fightId;
        Singleton<NetworkManager>.Instance.sendData(CMDs.SWEPT_STAGE_LEVEL, jsonObject);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public static void RequestSweptLevelAll(int fightId){
		JSONClass jsonObject = new JSONClass();
        jsonObject["levelId"] = fightId;
		Singleton<NetworkManager>.Instance.sendData(CMDs.SWEPT_ALLSTAGE_LEVEL, jsonObject);
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
	}

    public static SweptStageData ParseSweptData(JSONNode node)
    {
        SweptStageData data = new SweptStageData();
        data.playerData = PlayerBaseData.ParseBaseData(node["playerData"]);
        data.strongHoldData = StageLevelData.parseStageLevelData(node["strongholdData"]);
		data.extraGold = node["extraGold"].AsInt;
		// Gains are differences from the values before the sweep. For example, 1500 gold after,
		// 1000 before and extraGold 100 give GainGold 400.
		data.GainExp = data.playerData.exp - PlayerDetailData.getCurrent().exp;
		data.GainGold = data.playerData.golden - PlayerDetailData.getCurrent().gold - data.extraGold;
		data.freeSweptCount = node["freeSweepCount"].AsInt;
		
		// On a level-up, the gold reward of the level before the sweep is removed from both the
		// new total and GainGold. Continuing the example with a 200 gold reward, golden drops to
		// 1300 and GainGold to 200. If several reward slots are gold, the last one wins.
		if (data.playerData.level != PlayerDetailData.getCurrent().level){
			int money = 0;
			PlayerExpMetadata tBaseData = PlayerExpDataStore.getDataByLevel(PlayerDetailData.getCurrent().level);
			for (int i=0; i<tBaseData.upReward.Length; i++){
				if (tBaseData.upReward[i] == (int)ResourceType.Gold){
					money = tBaseData.upRewardNumber[i];
				}
			}
			data.playerData.golden -= money;
			data.GainGold -= money;
		}

        JSONArray earnJson = node["earnResourceList"].AsArray;
        data.levelItems = new List<ResourceData>();
        for (int i = 0; i < earnJson.Count; i++)
        {
            data.levelItems.Add(ResourceData.ParseJson(earnJson[i]));
        }
        JSONArray itemsJson = node["earnItemList"].AsArray;
        data.otherItems = new List<ItemData>();
        for (int i = 0; i < itemsJson.Count; i++)
        {
            data.otherItems.Add(ItemData.ParseJson(itemsJson[i]));
        }
        JSONArray costJson= node["costItemList"].AsArray;
        data.costItems = new List<ItemData>();
        foreach (JSONNode it in costJson)
        {
            data.costItems.Add(ItemData.ParseJson(it));
        }
        return data;
    }
}
