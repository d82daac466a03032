/*
 * Holds the live state of a relic battle: camp scores and captured-point counts, towers, messages,
 * team revive timers, shield and cheese counts, streaks, honour and runes. ParseData builds it
 * from the reply to request 16003. The static update helpers then change the copy stored at
 * DataManager's mRelicDefendData.mViewRelicBattleInfoData. JudgeCountDown starts or stops a
 * TimerManager timer whose callback, CountDownHandle, lowers the revive, cooldown and
 * remaining-time counters on each tick. The rune and shield updates raise NotifyManager events
 * after changing the stored data.
 */
using UnityEngine;
using SimpleJSON;

/// <summary>
/// 遗迹战况数据
/// </summary>
public class ViewRelicBattleInfoData : BaseData
{
    /// <summary>
    /// 0  未开启 1已开启
    /// </summary>
    public int Status;

    /// <summary>
    /// 塔信息
    /// </summary>
    public System.Collections.Generic.List<RelicTowerData> TowerDataList;

    /// <summary>
    /// 神卫夺取据点数量
    /// </summary>
    public int ScourgeCount;

    /// <summary>
    /// 神卫 据点得分
    /// </summary>
    public int ScourgeScore;

    /// <summary>
    /// 天灾夺取据点数量
    /// </summary>
    public int SentinelCount;

    /// <summary>
    /// 天灾 据点得分
    /// </summary>
    public int SentinelScore;

    /// <summary>
    /// 剩余时间
    /// </summary>
    public int LeftTime;

    /// <summary>
    /// 消息
    /// </summary>
    public System.Collections.Generic.List<RelicMessageData> MessageList;
    /// <summary>
    /// 是否处于战斗中 1 处于战斗中   0 不作处理 
    /// </summary>
    public int bInBattle;
    /// <summary>
    /// 队伍1 复活时间
    /// </summary>
    public long Team1RebirthTime;
    /// <summary>
    /// 队伍2 复活时间
    /// </summary>
    public long Team2RebirthTime;
    /// <summary>
    /// 队伍1 快速复活冷却时间
    /// </summary>
    public long Team1RebirthColdTime;
    /// <summary>
    /// 队伍2 快速复活冷却时间
    /// </summary>
    public long Team2RebirthColdTime;

    /// <summary>
    /// 杀死肉山的个数
    /// </summary>
    public int RoushanCount;

    /// <summary>
    /// 获得分数来自 杀肉山
    /// </summary>
    public int RoushanScore;

    /// <summary>
    /// 不休盾
    /// </summary>
    public int ImmortalShield;
    /// <summary>
    /// 奶酪
    /// </summary>
    public int CheeseCount;

    /// <summary>
    /// 不休盾增加了的个数
    /// </summary>
    public int GainShieldCount;
    /// <summary>
    /// 连胜个数 
    /// </summary>
    public int WinCount;

    /// <summary>
    /// 连败个数
    /// </summary>
    public int StraightLoseCount;

    /// <summary>
    /// 战斗总荣耀 ，结束时用 
    /// </summary>
    public long BattleTotalHonour;
    /// <summary>
    /// 个人荣耀--当前 ，用于 荣耀等级
    /// </summary>
    public long PlayerCurrentHonour;

    /// <summary>
    /// 个人最高 荣耀 ，用于 荣耀等级
    /// </summary>
    public int MaxHonour;

    /// <summary>
    /// 符文
    /// </summary>
    public System.Collections.Generic.List<RelicRuneData> RuneDataList;


    public ViewRelicBattleInfoData()
    {
    }

    public static void RequestData()
    {
		// No wait dialog is opened here and the body is null, unlike most relic RequestData
		// methods.
		Singleton<NetworkManager>.Instance.sendData(16003, null);
    }

    public static ViewRelicBattleInfoData ParseData(SimpleJSON.JSONNode pJsonNode)
    {
        ViewRelicBattleInfoData tRelicBattleInfoData = new ViewRelicBattleInfoData();

        // All three lists exist even when Status is not 1, so they can be iterated in every state.
        tRelicBattleInfoData.TowerDataList = new System.Collections.Generic.List<RelicTowerData>();
        tRelicBattleInfoData.MessageList = new System.Collections.Generic.List<RelicMessageData>();
        tRelicBattleInfoData.RuneDataList= new System.Collections.Generic.List<RelicRuneData>();
        tRelicBattleInfoData.Status = pJsonNode["status"];
        // Towers, scores, messages and the in-battle flag are read only when Status is 1. Any
        // other status leaves every other field at its default and triggers
        // RelicBattleEndData.RequestData instead, as a side effect of parsing.
        if (tRelicBattleInfoData.Status == 1)
        {
            SimpleJSON.JSONArray tTowerDataListArray = pJsonNode["towerDataList"].AsArray;
            foreach (SimpleJSON.JSONNode tTowerNode in tTowerDataListArray)
            {
                tRelicBattleInfoData.TowerDataList.Add(RelicTowerData.ParseData(tTowerNode));
            }
            // "red" keys feed the Sentinel fields and "blue" keys feed the Scourge fields.
            tRelicBattleInfoData.SentinelCount = pJsonNode["redCampCount"];
            tRelicBattleInfoData.SentinelScore = pJsonNode["redCampScore"];
            tRelicBattleInfoData.ScourgeCount = pJsonNode["blueCampCount"];
            tRelicBattleInfoData.ScourgeScore = pJsonNode["blueCampScore"];
            tRelicBattleInfoData.LeftTime = pJsonNode["leftTime"];

            tRelicBattleInfoData.bInBattle = pJsonNode["inbattle"];

            SimpleJSON.JSONArray tMessageListArray = pJsonNode["messageDataList"].AsArray;
            // The null check lets a missing or non-array "messageDataList" leave MessageList empty
            // instead of failing in the loop.
            if (tMessageListArray != null)
            {
                foreach (SimpleJSON.JSONNode tMessageNode in tMessageListArray)
                {
                    tRelicBattleInfoData.MessageList.Add(RelicMessageData.ParseData(tMessageNode));
                }
            }

            // Timers, shield and cheese counts, streaks, honour and runes are read only when
            // "inbattle" is 1. Otherwise they stay 0 and the rune list stays empty, so
            // JudgeCountDown would then react only to LeftTime.
            if (tRelicBattleInfoData.bInBattle == 1)
            {
                tRelicBattleInfoData.Team1RebirthTime = pJsonNode["team1Revive"];
                tRelicBattleInfoData.Team2RebirthTime = pJsonNode["team2Revive"];
                tRelicBattleInfoData.Team1RebirthColdTime = pJsonNode["team1FastReborn"];
                tRelicBattleInfoData.Team2RebirthColdTime = pJsonNode["team2FastReborn"];

                tRelicBattleInfoData.RoushanCount = pJsonNode["roushanCount"];
                tRelicBattleInfoData.ImmortalShield = pJsonNode["buXiuDun"];
                tRelicBattleInfoData.GainShieldCount = pJsonNode["acquireNumber"];
                tRelicBattleInfoData.CheeseCount = pJsonNode["naiLao"];
                tRelicBattleInfoData.RoushanScore = pJsonNode["roushanScore"];
                tRelicBattleInfoData.WinCount = pJsonNode["winCount"];
                // "straightCount" feeds the losing-streak count, and "winCount" above feeds the
                // winning streak.
                tRelicBattleInfoData.StraightLoseCount = pJsonNode["straightCount"];
                tRelicBattleInfoData.BattleTotalHonour = pJsonNode["totalHonor"];
                tRelicBattleInfoData.PlayerCurrentHonour = pJsonNode["honor"];
                tRelicBattleInfoData.MaxHonour = pJsonNode["maxHonor"];

                SimpleJSON.JSONArray tRuneDataListArray = pJsonNode["runeDataList"].AsArray;
                // As with messages, a missing "runeDataList" leaves RuneDataList empty.
                if (tRuneDataListArray != null)
                {
                    foreach(SimpleJSON.JSONNode tRuneDataNode in tRuneDataListArray)
                    {
                        tRelicBattleInfoData.RuneDataList.Add(RelicRuneData.ParseData(tRuneDataNode));
                    }
                }
            }

        }
        else
        {
            //跳转结算报告
            RelicBattleEndData.RequestData();
        }

        return tRelicBattleInfoData;
    }

    /// <summary>
    /// 更新复活时间
    /// </summary>
    /// <param name="pTeam1RebirthTime"></param>
    /// <param name="pTeam2RebirthTime"></param>
    /// <returns></returns>
    public static ViewRelicBattleInfoData UpdateReBirthTime(long pTeam1RebirthTime, long pTeam1RebirthColdTime, long pTeam2RebirthTime, long pTeam2RebirthColdTime)
    {
        // Overwrites all four timers on the stored instance; the object returned is that same
        // stored instance.
        ViewRelicBattleInfoData tRelicBattleInfoData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData;
        tRelicBattleInfoData.Team1RebirthTime = pTeam1RebirthTime;
        tRelicBattleInfoData.Team1RebirthColdTime = pTeam1RebirthColdTime;
        tRelicBattleInfoData.Team2RebirthTime = pTeam2RebirthTime;
        tRelicBattleInfoData.Team2RebirthColdTime = pTeam2RebirthColdTime;

        // Runs after the writes so the decision uses the new values. A new positive time starts
        // the timer; all four at zero with LeftTime at zero stops it.
        JudgeCountDown();

        return tRelicBattleInfoData;
    }

    public static ViewRelicBattleInfoData UpdateBattleHonour(long battlerHonour)
    {
        // Replaces only BattleTotalHonour on the stored instance. No event is raised and the
        // countdown is left as it was.
        ViewRelicBattleInfoData tRelicBattleInfoData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData;
        tRelicBattleInfoData.BattleTotalHonour = battlerHonour;
        return tRelicBattleInfoData;
    }

    /// <summary>
    /// 判断是否需要开启CD
    /// </summary>
    public static void JudgeCountDown()
    {
        ViewRelicBattleInfoData tRelicBattleInfoData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData;
        // Returns early when no battle info has been stored yet, leaving the timer as it was.
        if (tRelicBattleInfoData == null)
        {
            return;
        }
        // Any single positive counter is enough to run the timer. Example: Team1RebirthTime 0,
        // Team2RebirthTime 5 and LeftTime 0 still start it.
        if (tRelicBattleInfoData.Team1RebirthTime > 0 || tRelicBattleInfoData.Team2RebirthTime > 0 ||
            tRelicBattleInfoData.Team1RebirthColdTime > 0 || tRelicBattleInfoData.Team2RebirthColdTime > 0 ||
           tRelicBattleInfoData.LeftTime>0)
        {
            // The handler is assigned, not added, so each call replaces the previous callback
            // before the timer starts.
            Singleton<TimerManager>.Instance.RllicRebirthHandle = new EventWithNoArgs(CountDownHandle);
            Singleton<TimerManager>.Instance.SartRelicRebirthTimer();
        }
        else // 不需要开启倒计时
        {
            // The timer is stopped only when all five counters are zero. CountDownHandle never
            // stops it, so once every counter reaches zero the ticks change nothing until
            // JudgeCountDown runs again.
            Singleton<TimerManager>.Instance.StopRelicRebirthTimer();
        }
    }

    /// <summary>
    /// 倒计时处理
    /// </summary>
    private static void CountDownHandle()
    {
        ViewRelicBattleInfoData tRelicBattleInfoData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData;
        // Each counter drops by one per tick and stops at zero: Team1RebirthTime 2 reads 1, then
        // 0, then stays 0. The counters are independent, so the cooldowns and LeftTime keep
        // falling after the revive times are done.
        if (tRelicBattleInfoData.Team1RebirthTime > 0)
        {
            tRelicBattleInfoData.Team1RebirthTime--;
        }
        if (tRelicBattleInfoData.Team2RebirthTime > 0)
        {
            tRelicBattleInfoData.Team2RebirthTime--;
        }
        if (tRelicBattleInfoData.Team1RebirthColdTime > 0)
        {
            tRelicBattleInfoData.Team1RebirthColdTime--;
        }
        if (tRelicBattleInfoData.Team2RebirthColdTime > 0)
        {
            tRelicBattleInfoData.Team2RebirthColdTime--;
        }
        if (tRelicBattleInfoData.LeftTime > 0)
        {
            tRelicBattleInfoData.LeftTime--;
        }
    }

    /// <summary>
    /// 更新符文列表
    /// </summary>
    /// <param name="pDataList"></param>
    public static void UpdateRuneList(System.Collections.Generic.List<RelicRuneData> pDataList)
    {
        ViewRelicBattleInfoData tRelicBattleInfoData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData;
        // Clears the stored list and copies the entries into it. The stored list keeps its own
        // list object but shares the RelicRuneData items with pDataList.
        tRelicBattleInfoData.RuneDataList.Clear();
        foreach (RelicRuneData tempRuneData in pDataList)
        {
            tRelicBattleInfoData.RuneDataList.Add(tempRuneData);
        }
        // Raised after the copy, so handlers see the new runes.
        NotifyManager.RaiseEvent(RelicDefendEvent.RuneDataChange.ToString());
    }

    /// <summary>
    /// 获得不休盾 更新相关数据
    /// </summary>
    /// <param name="pData"></param>
    public static void UpdateByGetShieldData(RelicGetImmortalShieldData pData)
    {
        ViewRelicBattleInfoData tRelicBattleInfoData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData;
        // Copies the newly gained shield count, total honour and RoushanScore into the stored
        // battle info, then raises BattleInfoDataChange after the change.
        tRelicBattleInfoData.GainShieldCount = pData.GainShieldNumber;
        tRelicBattleInfoData.BattleTotalHonour = pData.BattleTotalHonor;
        tRelicBattleInfoData.RoushanScore = pData.RoushanScore;

        NotifyManager.RaiseEvent(RelicDefendEvent.BattleInfoDataChange.ToString());
    }

    public static int GetRuneState(long pID)
    {
        ViewRelicBattleInfoData tRelicBattleInfoData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData;

        // Scans the stored runes by Id and returns the State of the first match, or -1 when no
        // rune has that id.
        foreach (RelicRuneData tRuneData in tRelicBattleInfoData.RuneDataList)
        {
            if (tRuneData.Id == pID)
            {
                return tRuneData.State;
            }
        }
        return -1;
    }

    public static int GetRuneIdByID(long pID)
    {
        ViewRelicBattleInfoData tRelicBattleInfoData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData;

        // Same scan as GetRuneState, but returns RuneId, so -1 again means not found.
        foreach (RelicRuneData tRuneData in tRelicBattleInfoData.RuneDataList)
        {
            if (tRuneData.Id == pID)
            {
                return tRuneData.RuneId;
            }
        }
        return -1;
    }
}
