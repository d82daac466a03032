/*
 * Main panel for the wave-based mode. Opening it shows a wait dialog and requests check data; the
 * InfiniteRoadCheck event closes the dialog and RefreshPanel rebuilds every label and caches the
 * remaining attempts and star dust. The battle and sweep buttons share one gate: free use when
 * attempts remain or a run is already past wave 1, otherwise a star dust confirmation. Sweep
 * requests come back as events whose handlers refresh the panel and open the embedded result
 * panel. Sweep, reset and rank requests each open the wait dialog before waiting for their
 * response.
 */
using System.Collections.Generic;
using UnityEngine;

public class TimeCrackPanel : UIWindow
{
    #region elements

    /// <summary>
    /// 显示剩余次数
    /// </summary>
    public UILabel LeftTimeLabel;


    /// <summary>
    /// 显示星尘数
    /// </summary>
    public UILabel OwnCardLabel;

    /// <summary>
    /// 显示历史最高波
    /// </summary>
    public UILabel HistoryMaxWaveLabel;
    /// <summary>
    /// 显示扫荡波
    /// </summary>
    public UILabel SweptWaveLabel;
    /// <summary>
    /// 显示当前波
    /// </summary>
    public UILabel TodayCurrentWaveLabel;

    /// <summary>
    /// 显示扫荡一次钱数
    /// </summary>
    public UILabel SweepOnceLabel;
    public UIButton SweepOnceBtn;

    /// <summary>
    /// 显示扫荡所有钱数
    /// </summary>
    public UILabel SweepAllLabel;
    public UIButton SweepAllBtn;
    #endregion

    /// <summary>
    /// 次数
    /// </summary>
    private int mLeftCount;

    /// <summary>
    /// 现有星尘数
    /// </summary>
    private int StarDustyNum;

    /// <summary>
    /// 当前轮回数据
    /// </summary>
    private InfiniteRoadCheckData mInfiteRoadCheckData;


    /// <summary>
    /// Embedded sub-panel, not a separate window. OnOpen places it just above this window and hides
    /// it until a sweep result arrives.
    /// </summary>
    public TimeCrackSweptPanel mSweptPanel;

    #region UIWindow session manager
    public override void Init()
    {
        // The check handler is registered once here rather than on each opening, so OnClose leaves
        // it in place.
        AddEventHandler(InfiniteRoadEvent.InfiniteRoadCheck.ToString(), InitRoadCheckHandle);
    }
    protected override void OnOpen(params object[] args)
    {

        // With this window at depth 20, the swept panel gets 21 and its scroll area 22, so the
        // results draw over this panel.
        mSweptPanel.mPanel.depth = this.myPanel.depth + 1;
        mSweptPanel.mScrollPanel.depth = this.myPanel.depth + 2;
        mSweptPanel.gameObject.SetActive(false);

        // Only the gold bar is shown while the panel is open; OnClose restores the normal bar.
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.Gold);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);

        // The wait dialog opened just before this request is closed by InitRoadCheckHandle when
        // the check response event arrives.
        InfiniteRoadCheckData.requestInfiniteRoadCheckData();

        // These handlers are added on every opening and removed in OnClose, so an open-close pair
        // leaves no duplicate registrations.
        AddEventHandler(InfiniteRoadEvent.InfiniteRoadSweepAll.ToString(), SweepAllHandler);
        AddEventHandler(InfiniteRoadEvent.InfiniteRoadSweepOnce.ToString(), SweepOnceHandler);

        AddEventHandler(RankDataEvent.RankEndlessResponse.ToString(), RankEndlessHandler);
    }

    protected override void OnClose()
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();

        RemoveEventHandler(InfiniteRoadEvent.InfiniteRoadSweepAll.ToString(), SweepAllHandler);
        RemoveEventHandler(InfiniteRoadEvent.InfiniteRoadSweepOnce.ToString(), SweepOnceHandler);

        RemoveEventHandler(RankDataEvent.RankEndlessResponse.ToString(), RankEndlessHandler);
    }

    /// <summary>
    /// Refreshes first so the counts and costs match the state after the sweep, then shows the
    /// resources earned by the latest sweep-all.
    /// </summary>
    private void SweepAllHandler(params object[] args)
    {
        RefreshPanel();
        TimeCrackSweptUIData tUIData = new TimeCrackSweptUIData(InfiniteRoadSweptAllData.getCurrent().EarnResourceList);
        mSweptPanel.OnOpen(tUIData);
    }

    /// <summary>
    /// Same as the sweep-all handler, but takes its list from the sweep-once data.
    /// </summary>
    private void SweepOnceHandler(params object[] args)
    {
        RefreshPanel();
        TimeCrackSweptUIData tUIData = new TimeCrackSweptUIData(InfiniteRoadSweptOnceData.getCurrent().EarnResourceList);
        mSweptPanel.OnOpen(tUIData);
    }
    private void InitRoadCheckHandle(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        RefreshPanel();
    }

    /// <summary>
    /// Runs when the rank response requested by OnRankListButton arrives, and opens the rank panel.
    /// </summary>
    private void RankEndlessHandler(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RankEndlessPanel);
    }
    #endregion

    /// <summary>
    /// 刷新面板
    /// </summary>
    private void RefreshPanel()
    {
        // Reads the check data already cached by DataManager; the panel does not request it again
        // here.
        mInfiteRoadCheckData = Singleton<DataManager>.Instance.getData<InfiniteRoadCheckData>();        
        InfiniteRoadBattleDataStore tStore = Singleton<DataManager>.Instance.getDataStore<InfiniteRoadBattleDataStore>();
        List<InfiniteRoadBattleMetadata> tMetadataList = tStore.getAll();

        //次数
       
        int totalCount = VIPDataStore.getVIPMetadata(PlayerDetailData.getCurrent().vipLevel).exoticBattlefieldNumber;
        // The daily total comes from the player's VIP level. With a total of 3 and a
        // challengeCount of 5, the difference is -2 and is clamped to 0, so the label reads "0/3".
        mLeftCount = totalCount - mInfiteRoadCheckData.challengeCount;
        mLeftCount = (mLeftCount < 0) ? 0 : mLeftCount;

        // Green while any attempt remains, red at zero.
        LeftTimeLabel.text = (mLeftCount > 0) ? Tools.ChangeColor(mLeftCount.ToString() + "/" + totalCount.ToString(), TextColor.Green) : Tools.ChangeColor(mLeftCount.ToString() + "/" + totalCount.ToString(), TextColor.Red);

        //星尘数
        StarDustyNum = mInfiteRoadCheckData.requiredItemCount;
        // requiredItemCount is the star dust on hand, which the gates compare against
        // itemCostAmount. It is shown green when above zero and red otherwise.
        OwnCardLabel.text = (StarDustyNum > 0) ? Tools.ChangeColor("x" + StarDustyNum.ToString(), TextColor.Green) : Tools.ChangeColor("x" + StarDustyNum.ToString(), TextColor.Red);

        // Sweeps left is MaxSweepWave minus SweepWave; 30 and 12 give 18, which the swept-wave
        // label shows.
        int sweepLeftTime = mInfiteRoadCheckData.MaxSweepWave - mInfiteRoadCheckData.SweepWave;
        //历史最高波
        HistoryMaxWaveLabel.text = Tools.ChangeColor(mInfiteRoadCheckData.maxWave.ToString(), TextColor.Yellow) + "/100";
        SweptWaveLabel.text = sweepLeftTime.ToString();
        // The fixed "/100" matches the wave-100 limit checked in OnWorldBattleButton.
        TodayCurrentWaveLabel.text = mInfiteRoadCheckData.CurrentWave.ToString() + "/100";

        // Both sweep buttons are disabled once no sweeps remain.
        SweepOnceBtn.isEnabled = (sweepLeftTime > 0);
        SweepAllBtn.isEnabled = (sweepLeftTime > 0);

        // A single sweep is priced as 5 waves from CurrentWave; sweep-all is priced as every
        // remaining sweep. JudgeMoney uses the same two prices, and with nothing left both labels
        // read "0".
        SweepOnceLabel.text = sweepLeftTime > 0 ? InfiniteRoadWaveDataStore.getSweepCoinNumber(mInfiteRoadCheckData.CurrentWave, 5).ToString() : "0";
        SweepAllLabel.text = sweepLeftTime > 0 ? InfiniteRoadWaveDataStore.getSweepCoinNumber(mInfiteRoadCheckData.CurrentWave, sweepLeftTime).ToString() : "0";
    }

    /// <summary>
    /// 关卡按钮
    /// </summary>
    public void OnWorldBattleButton()
    {
        // The player level must reach openLevel; otherwise a tip with that level is shown and
        // nothing else happens.
        if (PlayerDetailData.getCurrent().level < InfiniteRoadBattleDataStore.getInfiniteMetadata().openLevel)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, string.Format(Localization.Get("LevelAccess"), (InfiniteRoadBattleDataStore.getInfiniteMetadata().openLevel)));
            return;
        }

        // Entry is free while attempts remain or a run is already past wave 1. Even then, a run at
        // wave 100 or beyond is stopped with a message before the state changes.
        if (mLeftCount > 0 || InfiniteRoadCheckData.getCurrent().CurrentWave > 1)
        {
            if (InfiniteRoadCheckData.getCurrent().CurrentWave >= 100)
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("Infinite_LevelPass"));
                return;
            }
            Singleton<GameStateManager>.Instance.changeState(GameStateType.InfiniteRoadBattleMapState);
        }
        else
        {
            // With no free entry, the player can spend star dust once it covers itemCostAmount. A
            // yes/no dialog shows the cost and the amount owned, and OnDlgResponseHandle enters
            // the battle map on confirmation.
            if (StarDustyNum >= InfiniteRoadBattleDataStore.getInfiniteMetadata().itemCostAmount)
            {
                string content = string.Format(Localization.Get("TakeDustyFight"), InfiniteRoadBattleDataStore.getInfiniteMetadata().itemCostAmount, StarDustyNum);
                DlgYesNoUIData tUIData = new DlgYesNoUIData(OnDlgResponseHandle, string.Empty, content, DlgYesNoType.YesNo);

                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, tUIData);
            }
            else
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("DustNotEnough"));
            }
        }
    }

    public void OnCloseButton()
    {
        // The mark flag is cleared before the window closes.
        TimeCrackMark.GetInstance().BMark = false;

        CloseWindow();
    }

    /// <summary>
    /// Only result 1 (the confirming button) enters the battle map; any other result does nothing.
    /// </summary>
    private void OnDlgResponseHandle(int result)
    {
        if (result == 1)
        {
            Singleton<GameStateManager>.Instance.changeState(GameStateType.InfiniteRoadBattleMapState);
        }
    }

    /// <summary>
    /// After star dust is confirmed, gold is still checked for the five-wave price. If it is
    /// enough, a wait dialog opens and the single sweep is requested; if not, the coin purchase
    /// panel opens.
    /// </summary>
    private void OnDlgDustyOnceSweepHandle(int result)
    {
        if (result == 1)
        {
            if (JudgeMoney(true))
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
                InfiniteRoadSweptOnceData.requestInfiniteRoadSweptOnce();
            }
            else
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyCoinPanel);
            }
            
        }
    }

    /// <summary>
    /// Same as the single-sweep confirmation, but checked against the price of all remaining sweeps
    /// and ending in a sweep-all request.
    /// </summary>
    private void OnDlgDustyAllSweepHandle(int result)
    {
        if (result == 1)
        {
            if (JudgeMoney(false))
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
                InfiniteRoadSweptAllData.requestInfiniteRoadSweptAll();
            }
            else
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyCoinPanel);
            }
        }
    }

    /// <summary>
    /// On confirmation, a wait dialog opens and the reset request is sent.
    /// </summary>
    public void OnDlgResetHandle(int result)
    {
        if (result == 1)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
            InfiniteRoadResetData.requestInfiniteRoadResetData();
        }
    }


    /// <summary>
    /// 规则按钮
    /// </summary>
    public void OnRuleButton()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RulePanel, RuleType.WarpWorldRule);
    }

    public void OnResetButton()
    {
        // A run still at wave 1 has nothing to reset, so only a tip is shown; otherwise the player
        // must confirm first.
        if (mInfiteRoadCheckData.CurrentWave == 1)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("CurrentFirstWave"));
        }
        else
        {
            string content = string.Format(Localization.Get("TipResetInfiniteRoad"));
            DlgYesNoUIData tUIData = new DlgYesNoUIData(OnDlgResetHandle, string.Empty, content, DlgYesNoType.YesNo);
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, tUIData);
        }
    }

    /// <summary>
    /// 只扫荡一次
    /// </summary>
    public void OnSweptOnceButton()
    {
        // Uses the same free-entry gate as the battle button. On the free path, gold is checked
        // right away; on the other path, star dust is confirmed first and gold is checked in
        // OnDlgDustyOnceSweepHandle.
        if (mLeftCount > 0 || InfiniteRoadCheckData.getCurrent().CurrentWave > 1)
        {
            if(JudgeMoney(true))
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
                InfiniteRoadSweptOnceData.requestInfiniteRoadSweptOnce();
            }
            else
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyCoinPanel);
            }            
        }
        else
        {
           
            if (StarDustyNum >= InfiniteRoadBattleDataStore.getInfiniteMetadata().itemCostAmount)
            {
                string content = string.Format(Localization.Get("TakeDustySweep"), InfiniteRoadBattleDataStore.getInfiniteMetadata().itemCostAmount, StarDustyNum);
                DlgYesNoUIData tUIData = new DlgYesNoUIData(OnDlgDustyOnceSweepHandle, string.Empty, content, DlgYesNoType.YesNo);

                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, tUIData);
            }
            else
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("DustNotEnough"));
            }
        }
    }

    /// <summary>
    /// 扫荡所有
    /// </summary>
    public void OnSweptAllButton()
    {
        // Mirrors the single-sweep button, but prices and requests every remaining sweep.
        if (mLeftCount > 0 || InfiniteRoadCheckData.getCurrent().CurrentWave > 1)
        {
            if(JudgeMoney(false))
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
                InfiniteRoadSweptAllData.requestInfiniteRoadSweptAll();
            }
            else
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyCoinPanel);
            }           
        }
        else
        {
            if (StarDustyNum >= InfiniteRoadBattleDataStore.getInfiniteMetadata().itemCostAmount)
            {
                string content = string.Format(Localization.Get("TakeDustySweep"), InfiniteRoadBattleDataStore.getInfiniteMetadata().itemCostAmount, StarDustyNum);
                DlgYesNoUIData tUIData = new DlgYesNoUIData(OnDlgDustyAllSweepHandle, string.Empty, content, DlgYesNoType.YesNo);

                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, tUIData);
            }
            else
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("DustNotEnough"));
            }
        }
    }

    /// <summary>
    /// The request goes out before the wait dialog opens; the rank panel opens when
    /// RankEndlessHandler receives the response.
    /// </summary>
    public void OnRankListButton()
    {
        RankEndlessData.RequesetData();
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    /// <summary>
    /// 判断钱数够否
    /// </summary>
    private bool JudgeMoney(bool bSweptFive)
    {
        // True prices five waves from the current wave; false prices all remaining sweeps. Either
        // price is compared with the player's current gold, so a cost of 500 against 400 gold
        // returns false.
        if(bSweptFive)
        {
            int onceMoney = InfiniteRoadWaveDataStore.getSweepCoinNumber(mInfiteRoadCheckData.CurrentWave,  5);
            return PlayerDetailData.getCurrent().gold >= onceMoney;
        }
        else
        {
            int leftSweepNum = mInfiteRoadCheckData.MaxSweepWave - mInfiteRoadCheckData.SweepWave;
            int allMoney = InfiniteRoadWaveDataStore.getSweepCoinNumber(mInfiteRoadCheckData.CurrentWave, leftSweepNum);
            return PlayerDetailData.getCurrent().gold >= allMoney;
        }
    }
}
