/*
 * Keeps the endless-road progress that DataManager stores: current and sweep waves, remaining
 * challenges, required item count and per-hero battle state. The check reply is parsed into a
 * fresh instance. The start, reset, sweep-once and sweep-all replies patch the stored instance
 * through the UpdateDataBy methods, and the reset and sweep updates raise the InfiniteRoadCheck
 * event afterwards. The HP and MP ratio lookups read the per-hero list, which keeps ratios scaled
 * by 10000.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 无尽之路检查数据
/// </summary>
public class InfiniteRoadCheckData : BaseData
{

    public int maxWave;

    public int CurrentWave;
    public int SweepWave;
    public int MaxSweepWave;
  
   
    public int challengeCount;
   
    public int requiredItemCount;
 
    /// <summary>
    /// 所有友方英雄的资料
    /// </summary>
    public List<InfiniteHeroBPData> allFriendHeroList;

    public static void requestInfiniteRoadCheckData()
    {
        Singleton<NetworkManager>.Instance.sendData(13000, null);
    }

    public static InfiniteRoadCheckData parseInfiniteRoadCheckData(SimpleJSON.JSONNode pJsonNode)
    {
        InfiniteRoadCheckData data = new InfiniteRoadCheckData();

        data.allFriendHeroList = new List<InfiniteHeroBPData>();
        //最高波数
        data.maxWave = pJsonNode["maxWave"];

        // The wave is shifted by one and clamped to 0..100. Example: wave 5 becomes 6, and wave
        // 100 gives 101, which clamps to 100.
        data.CurrentWave = Mathf.Clamp((int)pJsonNode["wave"] + 1, 0, 100);
        data.SweepWave = pJsonNode["sweepWave"];
        data.MaxSweepWave = pJsonNode["maxSweepWave"];

        data.challengeCount = pJsonNode["endlessCount"];

        data.requiredItemCount = pJsonNode["itemCount"];

        //当前关卡英雄战斗状态
        string heroListStateStrArr = pJsonNode["heroListState"];

        if (heroListStateStrArr != null)
        {
            string[] arr = heroListStateStrArr.Split(',');
            foreach (string heroListStateStr in arr)
            {
                InfiniteHeroBPData heroData = InfiniteHeroBPData.ParseData(heroListStateStr);
        
                if (heroData != null)
                    data.allFriendHeroList.Add(heroData);
            }
        }

        return data;
    }

    public static InfiniteRoadCheckData getCurrent()
    {
        InfiniteRoadCheckData data = Singleton<DataManager>.Instance.getData<InfiniteRoadCheckData>();
        return data;
    }

    public static InfiniteRoadCheckData UpdateDataByStartData(InfiniteRoadStartData pData)
    {
        // Copies the start reply's wave unchanged. The reset and sweep updates below add one
        // instead, matching the offset used in parsing.
        InfiniteRoadCheckData data = Singleton<DataManager>.Instance.getData<InfiniteRoadCheckData>();
        data.CurrentWave = pData.currentWave;
        return data;
    }

    public static InfiniteRoadCheckData UpdateDataByResetData(InfiniteRoadResetData pData)
    {
        InfiniteRoadCheckData data = Singleton<DataManager>.Instance.getData<InfiniteRoadCheckData>();

        // Adds the same one-wave offset as parsing, but without the 0..100 clamp.
        data.CurrentWave = pData.CurrentWave + 1;
        data.SweepWave = pData.SweepWave;
        // Clearing the hero state means the ratio lookups return 1.0 for every hero until new
        // state arrives.
        data.allFriendHeroList.Clear();

        NotifyManager.RaiseEvent(InfiniteRoadEvent.InfiniteRoadCheck.ToString());
        return data;
    }

    public static InfiniteRoadCheckData UpdateDataBySweepOnce(InfiniteRoadSweptOnceData pData)
    {
        InfiniteRoadCheckData data = Singleton<DataManager>.Instance.getData<InfiniteRoadCheckData>();

        data.CurrentWave = pData.CurrentWave + 1;
        data.SweepWave = pData.SweepWave;
        data.challengeCount = pData.ChallengeCount;
        data.requiredItemCount = pData.ItemCount;

        NotifyManager.RaiseEvent(InfiniteRoadEvent.InfiniteRoadCheck.ToString());
        return data;
    }

    public static InfiniteRoadCheckData UpdateDataBySweepAll(InfiniteRoadSweptAllData pData)
    { 
        InfiniteRoadCheckData data = Singleton<DataManager>.Instance.getData<InfiniteRoadCheckData>();

        data.CurrentWave = pData.CurrentWave + 1;
        data.SweepWave = pData.SweepWave;
        data.challengeCount = pData.ChallengeCount;
        data.requiredItemCount = pData.ItemCount;

        NotifyManager.RaiseEvent(InfiniteRoadEvent.InfiniteRoadCheck.ToString());
        return data;
    }

    public static InfiniteRoadCheckData updateHeroListData(List<InfiniteHeroBPData> pAllFriendHeroList)
    {
        InfiniteRoadCheckData data = Singleton<DataManager>.Instance.getData<InfiniteRoadCheckData>();

        // In both branches the stored list ends up holding the passed elements in its own list
        // object, so later edits to the caller's list do not affect it.
        if (data.allFriendHeroList == null)
        {
            data.allFriendHeroList = new List<InfiniteHeroBPData>();
            data.allFriendHeroList.AddRange(pAllFriendHeroList);
            return data;
        }

        data.allFriendHeroList.Clear();
        data.allFriendHeroList.AddRange(pAllFriendHeroList);
        return data;
    }

    /// <summary>
    /// Converts the stored HP ratio to a fraction. Example: 7500 gives 0.75. A hero without an
    /// entry, or a null list, gives 1.0.
    /// </summary>
    public static float GetHeroHPRatio(int pHeroId)
    {
        InfiniteRoadCheckData data = Singleton<DataManager>.Instance.getData<InfiniteRoadCheckData>();

       float ghe = 1.0f;
        if (data.allFriendHeroList != null)
        {
            foreach (InfiniteHeroBPData heroData in data.allFriendHeroList)
            {
                if (heroData.heroID == pHeroId)
                {
                    ghe = heroData.HPRatio / 10000.0f;
                    break;
                }
            }
        }

        return ghe;
    }

    /// <summary>
    /// Same lookup as GetHeroHPRatio, using SPRatio.
    /// </summary>
    public static float GetHeroMPRatio(int pHeroId)
    {
        InfiniteRoadCheckData data = Singleton<DataManager>.Instance.getData<InfiniteRoadCheckData>();
        float ghe = 1.0f;
        if (data.allFriendHeroList != null)
        {
            foreach (InfiniteHeroBPData heroData in data.allFriendHeroList)
            {
                if (heroData.heroID == pHeroId)
                {
                    ghe = heroData.SPRatio / 10000.0f;
                    break;
                }
            }
        }
        return ghe;
    }
}
