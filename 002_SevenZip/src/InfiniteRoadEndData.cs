/*
 * Sends the result of an endless-road battle and reads back whether the wave was passed and what
 * it rewarded. The request packs wave, win flag, stars, random seed and elapsed time. It adds
 * battle-power strings for friends, enemies and all friendly heroes built by HeroManager, plus a
 * value HeroManager.getCIA derives from the friend and enemy lists.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 无尽之路结束数据
/// </summary>
public class InfiniteRoadEndData : BaseData
{
    /// <summary>
    /// 是否通关
    /// </summary>
    public bool hasPassed;


    /// <summary>
    /// 宝箱内物品
    /// </summary>
    public List<ResourceData> rewardItems;

    /// <summary>
    /// 请求传入本次所有战斗英雄的战斗力
    /// </summary>
    public static void requestInfiniteRoadEndData
        (
        int pWave,
        int pResult, 
        int pStar, 
        int pRandomSeed, 
        double pRealTime, 
        List<HeroBattlePointData> pFriendBps, 
        List<HeroBattlePointData> pEnemyBps, 
        List<InfiniteHeroBPData> pAllFriendBps
        )
    {
        SimpleJSON.JSONClass jsonNode = new SimpleJSON.JSONClass();

        jsonNode["Bpwv"] = pWave;
        jsonNode["win"] = pResult;
        jsonNode["star"] = pStar;
        jsonNode["randSeed"] = pRandomSeed;
        // The double time is truncated to a whole number. Example: 12.9 is sent as 12.
        jsonNode["costTime"] = (long)pRealTime;

        jsonNode["friendBpStr"] = Singleton<HeroManager>.Instance.generateBpStr(pFriendBps);
        jsonNode["enemyBpStr"] = Singleton<HeroManager>.Instance.generateBpStr(pEnemyBps);
        jsonNode["allFriendBpStr"] = Singleton<HeroManager>.Instance.generateInfiniteBpStr(pAllFriendBps);

        jsonNode["BpStrCIA"] = Singleton<HeroManager>.Instance.getCIA(pFriendBps, pEnemyBps);
        Singleton<NetworkManager>.Instance.sendData(13003, jsonNode);
    }

    public static InfiniteRoadEndData parseInfiniteRoadEndData(SimpleJSON.JSONNode pJsonNode)
    {
        InfiniteRoadEndData data = new InfiniteRoadEndData();

        // Only 1 counts as passed, and any other value gives false.
        data.hasPassed = (int)pJsonNode["pass"] == 1 ? true : false;

        SimpleJSON.JSONArray arr = (SimpleJSON.JSONArray)pJsonNode["earnResourceList"];
        data.rewardItems = new List<ResourceData>();
        foreach (SimpleJSON.JSONNode node in arr)
        {
            data.rewardItems.Add(ResourceData.ParseJson(node));
        }

        return data;
    }
}
