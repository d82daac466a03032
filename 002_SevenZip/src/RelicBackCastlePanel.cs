/*
 * Shows the two relic teams' heroes, combat values, rebirth countdowns and two item stocks, and
 * turns button presses into confirm dialogs that send back-to-castle, team rebirth or single-hero
 * recovery requests. RefreshPanel rebuilds the fixed parts of the view from DataManager's team
 * data, while Update redraws the countdowns and button states every frame from the battle info
 * data. A click on a hero cell stores the chosen team and hero in mCurrentSelectTeamId and
 * mCurrentSelectHeroId, and the later dialog callback reads them to build its request. Each server
 * response event registered in OnOpen runs RefreshPanel again, and a hero recovery response also
 * plays the rebirth effect on matching cells.
 */
using System.Collections.Generic;
using UnityEngine;

public class RelicBackCastlePanel : UIWindow
{
    public TweenScale mTweenScale;
    public ItemIconNormal ShildItem;
    public UILabel ShildCount;
    public ItemIconNormal ChessItem;
    public UILabel ChessCount;
    public GameObject YesTeam1Object;
    public GameObject NoTeam1Object;
    public UILabel Team1Combat;
    public UILabel Team1RecoveryTime;
    public UIButton Team1BackButton;
    public UIButton Team1RecoveryButton;
    public List<RelicRecoveryItem> mTeam1HeroList;

    public GameObject YesTeam2Object;
    public GameObject NoTeam2Object;
    public UILabel Team2Combat;
    public UILabel Team2RecoveryTime;

    public UIButton Team2BackButton;
    public UIButton Team2RecoveryButton;
    public List<RelicRecoveryItem> mTeam2HeroList;


    /// <summary>
    /// Reassigned from DataManager by both RefreshPanel and Update; it stays null until team data
    /// has been loaded.
    /// </summary>
    private ViewRelicTeamData mTeamData = null;

    /// <summary>
    /// Team (1 or 2) and hero picked by the last chess or shield click, and -1 until the first
    /// click; the confirm callbacks send these values, and RecoveryHeroHandle matches cells against
    /// the hero id.
    /// </summary>
    private int mCurrentSelectTeamId = -1;
    private int mCurrentSelectHeroId = -1;

    protected override void OnOpen(params object[] args)
    {
        // Fills the view before the scale tween plays, so the panel opens already populated.
        RefreshPanel();

        // OnCloseButton adds CloseWindow to onFinished; clearing it here keeps the opening tween
        // from closing the window when it ends.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();

        // Each response event triggers a full RefreshPanel, and the hero recovery response also
        // plays the rebirth effect.
        AddEventHandler(RelicDefendEvent.RelicRecoveryHeroResponse.ToString(), RecoveryHeroHandle);
        AddEventHandler(RelicDefendEvent.RelicRebirthTeamResponse.ToString(), TeamRebirthHandle);
        AddEventHandler(RelicDefendEvent.RelicBackToCastleResponse.ToString(), BackToCastleHandle);
    }

    private void RefreshPanel()
    {
        
        // Keeps this panel one depth above the relic main panel so that it draws over it.
        myPanel.depth = Singleton<UIWindowManager>.Instance.GetWindowDepth(WindowID.ReliceDefendMainPanle) + 1;

        mTeamData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData;
        // Without team data nothing below is set, so labels and cells keep their previous
        // contents.
        if (mTeamData == null)
            return;

        Team1Combat.text = mTeamData.Team1Combat.ToString();
        Team2Combat.text = mTeamData.Team2Combat.ToString();

        // A team with at least one hero shows its Yes object, and an empty team shows its No
        // object instead.
        bool t1HaveState = mTeamData.Team1HeroList.Count > 0;
        YesTeam1Object.SetActive(t1HaveState);
        NoTeam1Object.SetActive(!t1HaveState);

        bool t2HaveState = mTeamData.Team2HeroList.Count > 0;
        YesTeam2Object.SetActive(t2HaveState);
        NoTeam2Object.SetActive(!t2HaveState);

        //物品相关
        ShildItem.InitItemIcon(20000093, true);
        // Stock counts are read from BagData at refresh time; the confirm callbacks check the same
        // item ids again before sending a request.
        ShildCount.text = BagData.GetItemCount(20000093).ToString();
        ChessItem.InitItemIcon(20000385, true);
        ChessCount.text = BagData.GetItemCount(20000385).ToString();

        //英雄相关
        for (int i = 0; i < mTeam1HeroList.Count; i++)
        {
            // Cell slots are fixed: a slot is configured and shown only if its index is below the
            // hero state count, and is hidden otherwise. For example, 5 cells and 3 states
            // configure cells 0–2 and hide 3–4. Handlers are assigned with =, so repeated
            // refreshes replace them instead of stacking them.
            if (i< mTeamData.Team1HeroStateList.Count)
            {
                float hpRatio = ViewRelicTeamData.GetHeroHPRatio(mTeamData.Team1HeroList[i].heroBaseData.heroId);
                float mpRatio = ViewRelicTeamData.GetHeroMPRatio(mTeamData.Team1HeroList[i].heroBaseData.heroId);

                mTeam1HeroList[i].configFormationAdvancedCell(mTeamData.Team1HeroList[i], hpRatio, mpRatio);
                mTeam1HeroList[i].gameObject.SetActive(true);
                mTeam1HeroList[i].OnUseChessEvent = OnTeam1UseChessHandle;
                mTeam1HeroList[i].OnUseShieldEvent = OnTeam1UseShieldHandle;
            }
            else
            {
                mTeam1HeroList[i].gameObject.SetActive(false);
            }
        }

        // Works like the team 1 loop but wires the team 2 click handlers, which record team id 2.
        for (int i = 0; i < mTeam2HeroList.Count; i++)
        {
            if (i < mTeamData.Team2HeroStateList.Count)
            {
                float hpRatio = ViewRelicTeamData.GetHeroHPRatio(mTeamData.Team2HeroList[i].heroBaseData.heroId);
                float mpRatio = ViewRelicTeamData.GetHeroMPRatio(mTeamData.Team2HeroList[i].heroBaseData.heroId);

                mTeam2HeroList[i].configFormationAdvancedCell(mTeamData.Team2HeroList[i], hpRatio, mpRatio);
                mTeam2HeroList[i].gameObject.SetActive(true);
                mTeam2HeroList[i].OnUseChessEvent = OnTeam2UseChessHandle;
                mTeam2HeroList[i].OnUseShieldEvent = OnTeam2UseShieldHandle;
            }
            else
            {
                mTeam2HeroList[i].gameObject.SetActive(false);
            }
        }
    }

    public void OnCloseButton()
    {
        // Replaces any callbacks so the window closes only after the reverse scale tween ends.
        mTweenScale.onFinished.Clear();
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }

    public void OnTeam1BackButton()
    {
		// The confirm text is filled with the configured honour cost and the team number 1.
		string str = string.Format (Localization.Get("BackCamp"), RelicDataConfigDataStore.getData().costHonour, 1);
		DlgYesNoUIData yesNoUIData = new DlgYesNoUIData(OnTeam1BackDlgHandle, string.Empty, str, DlgYesNoType.YesNo, string.Empty, string.Empty);
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, yesNoUIData);
    }

    public void OnTeam2BackButton()
    {
		string str = string.Format (Localization.Get("BackCamp"), RelicDataConfigDataStore.getData().costHonour, 2);
		DlgYesNoUIData yesNoUIData = new DlgYesNoUIData(OnTeam2BackDlgHandle, string.Empty, str, DlgYesNoType.YesNo, string.Empty, string.Empty);
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, yesNoUIData);
    }

	/// <summary>
	/// Dialog callback: result 1 is taken as confirm, and any other value does nothing.
	/// </summary>
	public void OnTeam1BackDlgHandle(int result)
	{
		if(result == 1)
		{
			RelicBackToCastleData.RequestData (1);
		}
	}

	public void OnTeam2BackDlgHandle(int result)
	{
		if(result == 1)
		{
			RelicBackToCastleData.RequestData (2);
		}
	}

    public void Team1RecovryAtOnceButton()
    {
        long time = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData.Team1RebirthTime;
        // The remaining rebirth time is scaled by 0.1 and truncated before it is multiplied by the
        // unit cost, e.g. 125 → 12.5 → 12 → 12 × conDiamond; any time under 10 gives a cost of 0.
        int diomond = (int)((float)time * 0.1f) * RelicDataConfigDataStore.getData().conDiamond;
		string str = string.Format (Localization.Get("DiamondRecoveryTeam"), diomond);
		DlgYesNoUIData yesNoUIData = new DlgYesNoUIData(OnTeam1RecoveryDlgHandle, string.Empty, str, DlgYesNoType.YesNo, string.Empty, string.Empty);
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, yesNoUIData);
    }

    public void Team2RecovryAtOnceButton()
    {
        long time = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData.Team2RebirthTime;
        // Uses the same formula as team 1 but prices with conGold and shows the coin text.
        int diomond = (int)((float)time * 0.1f) * RelicDataConfigDataStore.getData().conGold;
		string str = string.Format (Localization.Get("CoinRecoveryTeam"), diomond);
		DlgYesNoUIData yesNoUIData = new DlgYesNoUIData(OnTeam2RecoveryDlgHandle, string.Empty, str, DlgYesNoType.YesNo, string.Empty, string.Empty);
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, yesNoUIData);
    }

	public void OnTeam1RecoveryDlgHandle(int result)
	{
		if(result == 1)
		{
			RelicRebirthTeamData.RequestData(1);
		}
	}

	public void OnTeam2RecoveryDlgHandle(int result)
	{
		if(result == 1)
		{
			RelicRebirthTeamData.RequestData(2);
		}
	}

    /// <summary>
    /// Runs every frame and returns early until battle info exists; the later team data check only
    /// skips the back button logic.
    /// </summary>
    void Update()
    {
        if (Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData == null)
            return;

        // Rebirth time is multiplied by 1000 before formatting. While it is positive the label
        // shows a green countdown and the recovery button is visible; otherwise the ready text is
        // shown and the button is hidden.
        var mBattleInfoData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData;

        //倒计时
        Team1RecoveryTime.text = mBattleInfoData.Team1RebirthTime > 0 ?
            string.Format(Localization.Get("Team1RecoverTime"), Tools.ChangeColor(UsefulMath.getTime(mBattleInfoData.Team1RebirthTime * 1000),TextColor.Green)) : string.Format(Localization.Get("RelicTeamAready"));
        Team2RecoveryTime.text = mBattleInfoData.Team2RebirthTime > 0 ?
            string.Format(Localization.Get("Team1RecoverTime"), Tools.ChangeColor(UsefulMath.getTime(mBattleInfoData.Team2RebirthTime * 1000),TextColor.Green)) : string.Format(Localization.Get("RelicTeamAready"));

        Team1RecoveryButton.gameObject.SetActive(mBattleInfoData.Team1RebirthTime > 0);
        Team2RecoveryButton.gameObject.SetActive(mBattleInfoData.Team2RebirthTime > 0);

        // A visible recovery button stays disabled while the rebirth cold time is above zero.
        Team1RecoveryButton.isEnabled = mBattleInfoData.Team1RebirthColdTime <= 0;
        Team2RecoveryButton.isEnabled = mBattleInfoData.Team2RebirthColdTime <= 0;

        if (Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData == null)
            return;

        mTeamData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData;

        // The back button is hidden during rebirth; otherwise it shows only when some hero's
        // HPRatio is not exactly 1 (ratios 1, 1, 0.8 show it). An empty state list counts as full
        // and hides the button.
        if (mBattleInfoData.Team1RebirthTime > 0)
        {
            Team1BackButton.gameObject.SetActive(false);
        }
        else
        {
            bool full = true;
            foreach(var heroState in mTeamData.Team1HeroStateList)
            {
                full = full && heroState.HPRatio == 1.0f;
            }
            Team1BackButton.gameObject.SetActive(!full);
        }

        if (mBattleInfoData.Team2RebirthTime > 0)
        {
            Team2BackButton.gameObject.SetActive(false);
        }
        else
        {
            bool full = true;
            foreach (var heroState in mTeamData.Team2HeroStateList)
            {
                full = full && heroState.HPRatio == 1.0f;
            }
            Team2BackButton.gameObject.SetActive(!full);
        }
    }

    #region 世界树点击回调
    /// <summary>
    /// Opens the confirm dialog and records team 1 with the clicked hero; UseChessComfirm reads
    /// these values.
    /// </summary>
    private void OnTeam1UseChessHandle(int pHeroId)
    {
        DlgYesNoUIData uiData = new DlgYesNoUIData(UseChessComfirm, string.Empty, Localization.Get("UseChees"), DlgYesNoType.YesNo, string.Empty, string.Empty);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, uiData);

        mCurrentSelectTeamId = 1;
        mCurrentSelectHeroId = pHeroId;
    }

    private void OnTeam1UseShieldHandle(int pHeroId)
    {
        DlgYesNoUIData uiData = new DlgYesNoUIData(UseShieldComfirm, string.Empty, Localization.Get("UseShield"), DlgYesNoType.YesNo, string.Empty, string.Empty);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, uiData);

        mCurrentSelectTeamId = 1;
        mCurrentSelectHeroId = pHeroId;
    }

    private void OnTeam2UseChessHandle(int pHeroId)
    {
        DlgYesNoUIData uiData = new DlgYesNoUIData(UseChessComfirm, string.Empty, Localization.Get("UseChees"), DlgYesNoType.YesNo, string.Empty, string.Empty);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, uiData);

        mCurrentSelectTeamId = 2;
        mCurrentSelectHeroId = pHeroId;
    }

    private void OnTeam2UseShieldHandle(int pHeroId)
    {
        DlgYesNoUIData uiData = new DlgYesNoUIData(UseShieldComfirm, string.Empty, Localization.Get("UseShield"), DlgYesNoType.YesNo, string.Empty, string.Empty);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, uiData);

        mCurrentSelectTeamId = 2;
        mCurrentSelectHeroId = pHeroId;
    }

    /// <summary>
    /// On confirm, sends the recovery request for the recorded team and hero only if the shield
    /// item's stock is positive; otherwise it shows the not-enough tip.
    /// </summary>
    private void UseShieldComfirm(int result)
    {
        if (result == 1)
        {
            if (BagData.GetItemCount(20000093) > 0)
            {
                RelicRecoveryHeroData.RequestData(mCurrentSelectTeamId, mCurrentSelectHeroId);
            }
            else
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("ItemNotEnough"));
            }
        }
    }

    /// <summary>
    /// Sends the same RelicRecoveryHeroData request as the shield path; the two differ only in
    /// which item stock is checked.
    /// </summary>
    private void UseChessComfirm(int result)
    {
        if (result == 1)
        {
            if (BagData.GetItemCount(20000385) > 0)
            {
                RelicRecoveryHeroData.RequestData(mCurrentSelectTeamId, mCurrentSelectHeroId);
            }
            else
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("ItemNotEnough"));
            }
        }
    }

    #endregion



    #region 事件响应回调
    /// <summary>
    /// After refreshing, plays the rebirth effect on every cell in either team whose mHeroId equals
    /// the last selected hero id.
    /// </summary>
    private void RecoveryHeroHandle(params object[] args)
    {
        RefreshPanel();

        foreach (var item in mTeam1HeroList)
        {
            if (item.mHeroId == mCurrentSelectHeroId)
            {
                item.playRebirthEff();
            }
        }
        
        foreach (var item in mTeam2HeroList)
        {
            if (item.mHeroId == mCurrentSelectHeroId)
            {
                item.playRebirthEff();
            }
        }
    }

    /// <summary>
    /// Back-to-castle and team rebirth responses only need the view rebuilt.
    /// </summary>
    private void BackToCastleHandle(params object[] args)
    {
        RefreshPanel();
    }

    private void TeamRebirthHandle(params object[] args)
    {
        RefreshPanel();
    }

    #endregion
}
