/*
 * Entrance window for relic defend. On enable it requests the event status, and it shows the
 * report data (winning camp, scores, MVPs). The start button is gated by status: status 0 shows a
 * countdown, 1 allows starting and 2 shows fight-over text. Starting either sends a join request
 * with the stored teams or opens the main panel, and the join and rank responses open the
 * follow-up windows.
 */
using System.Collections.Generic;

public class RelicDefendEntrancePanel : UIWindow
{
    public UILabel WinCampLabel;
    public UILabel SourgeScoreLabel;
    public UILabel SentinelScoreLabel;
    public UILabel LeftTimeLabel;

    public UIButton StartButton;


    private ViewRelicDefendData mViewRelicDefendData;

	public RelicMVPInfoGroup SourgeMVPGroup;
	public RelicMVPInfoGroup SentinelMVPGroup;
	public RelicMvpTeamPanel mMVPTeamPanel;


    /// <summary>
    /// The view response handler is registered once here, while the join and rank handlers are
    /// added on enable and removed on disable.
    /// </summary>
    public override void Init()
    {
        AddEventHandler(RelicDefendEvent.ViewRelicDefendResponse.ToString(), ViewRelicDefendHandle);
    }

    protected override void OnOpen(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
        // The MVP team panel draws one depth above this window and starts hidden; RefreshPanel
        // hands it to both MVP groups.
        mMVPTeamPanel.GetComponent<UIPanel>().depth = myPanel.depth + 1;
        mMVPTeamPanel.gameObject.SetActive(false);
    }


    protected override void OnFocusIn()
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
    }

    /// <summary>
    /// Restores the resource bar that OnOpen and OnFocusIn hid.
    /// </summary>
    protected override void OnClose()
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();
    }

    void OnEnable()
    {
        // Each enable requests fresh data, and RefreshPanel runs when the view response arrives.
        ViewRelicDefendData.RequestData();

        AddEventHandler(RelicDefendEvent.JoinRelicDefendResponse.ToString(), JoinRelicDefendHandle);
        AddEventHandler(RankDataEvent.RankRelicResponse.ToString(), RankRelicHandle);
    }

    void OnDisable()
    {
        RemoveEventHandler(RelicDefendEvent.JoinRelicDefendResponse.ToString(), JoinRelicDefendHandle);
        RemoveEventHandler(RankDataEvent.RankRelicResponse.ToString(), RankRelicHandle);
    }

    #region 请求处理

    public void ViewRelicDefendHandle(params object[] args)
    {
        RefreshPanel();
    }

    private void RefreshPanel()
    {
        mViewRelicDefendData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicDefendData;
        // Start is enabled only while Status is 1, and Update re-applies the same rule each frame.
        bool active = mViewRelicDefendData.Status == 1;

        // winCamp is cast to CampType, and the enum name is used as the localization key.
        CampType type = (CampType)mViewRelicDefendData.ReportData.winCamp;
        WinCampLabel.text = Localization.Get(type.ToString());
        SourgeScoreLabel.text = mViewRelicDefendData.ReportData.ScourgeScore.ToString();
        SentinelScoreLabel.text = mViewRelicDefendData.ReportData.SentinelScore.ToString();

		SourgeMVPGroup.InitMVPInfo(mViewRelicDefendData.ReportData.ScourgeMVP,mMVPTeamPanel);
		SentinelMVPGroup.InitMVPInfo(mViewRelicDefendData.ReportData.SentinelMVP,mMVPTeamPanel);

        StartButton.isEnabled = active;
    }

    void Update()
    {
        // Nothing updates until the first view response has filled mViewRelicDefendData, and any
        // other status value leaves the button and label unchanged.
        if (mViewRelicDefendData != null)
        {
            if (mViewRelicDefendData.Status == 0)
            {
                StartButton.isEnabled = false;
                // LeftStartTime is multiplied by 1000 before formatting and shown with the time
                // zone added by Tools.AddTimeZone.
                LeftTimeLabel.text = Tools.AddTimeZone(UsefulMath.getTime(mViewRelicDefendData.LeftStartTime * 1000));
            }
            else if (mViewRelicDefendData.Status == 1)
            {
                StartButton.isEnabled = true;
                LeftTimeLabel.text = Localization.Get("RelicFighting");
            }
            else if (mViewRelicDefendData.Status == 2)
            {
                StartButton.isEnabled = false;
                LeftTimeLabel.text = Localization.Get("RelicFightOver");
            }
        }
    }

    #endregion

    #region 按钮事件

    public void OnCloseButton()
    {
        CloseWindow();
    }

    public void OnShopButton()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RelicShopPanel);
    }

    public void OnRankButton()
    {
        RankRelicData.RequestData();
    }

    public void OnRuleButton()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RulePanel, RuleType.RelicDefendRule);
    }

    public void OnStartButton()
    {
        var mFormationData = Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData;
        // When ChooseHero is 1, the stored teams' hero ids are sent straight in a join request
        // behind a wait dialog; otherwise the main panel opens without a request.
        if (mFormationData != null && mFormationData.ChooseHero == 1)
        {
            List<int> camp1 = new List<int>();
            foreach (HeroCardUnitData hcd in mFormationData.Team1HeroList)
            {
                camp1.Add(hcd.heroBaseData.heroId);
            }
            List<int> camp2 = new List<int>();
            foreach (HeroCardUnitData hcd in mFormationData.Team2HeroList)
            {
                camp2.Add(hcd.heroBaseData.heroId);
            }

            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);

            JoinRelicDefendData.RequestData(camp1, camp2, -1);
        }
        else
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.ReliceDefendMainPanle);
        }
    }

    /// <summary>
    /// Closes the wait dialog, opens the main panel and raises a task change event.
    /// </summary>
    public void JoinRelicDefendHandle(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.ReliceDefendMainPanle);
        RaiseEvent(TaskEvent.TaskChange.ToString());
    }

    /// <summary>
    /// The rank request made by OnRankButton opens the rank window when its response arrives.
    /// </summary>
    public void RankRelicHandle(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RelicRankPanel);
    }
    #endregion

}
