/*
 * Shows the player's own sociality. OnOpen and OnFocusIn request the info and the apply list and
 * open a wait dialog, and labels are filled when the SocialityInfoRequest event arrives. The
 * member, facilities, log and campaign groups work as tabs: HideAllGroup closes all four before
 * one is opened. Donation replies patch the cached SocialityInfoData in place instead of
 * requesting it again. The static AdjustWnd also shifts panel depths for SocialityList.
 */
using UnityEngine;

public class SocialityLobby : UIWindow
{
    public UILabel mNameObj;
    public UILabel mLevelObj;
    public UILabel mIdObj;
    public UILabel mNumsObj;
    public UILabel mContributeObj;
    public UILabel mExpLabel;
    public UIProgressBar mExpProgressBar;

    public UILabel mChiefObj;
    public UILabel mScoreObj;
    public UILabel mGoldObj;
    public UILabel mNoticeObj;
    public UILabel mQuitBtnLabel;

    public UISprite ManageRedPoint;
    public GameObject LeaderObj;
    public GameObject MemberObj;

    public SocialityDonate mDonateObj;
    public SocialityUpgradeWnd mUpdateGroup;
    public SocialityNoticeSettingWnd mSetNoticeGroup;
    public SocialitySettingWnd mSettingGroup;
    public SocialityMemberPanel mMemberListGroup;
    public SocialityFacilities mFacilitiesGroup;
    public SocialityDailyLog mDailyLogGroup;
    public SocialityCampaignSelectWnd mCampaignGroup;
    /// <summary>
    /// Cached info set by RefreshPanel. RefreshContribute, RefreshDonate, OnClickQuit and
    /// OnUpdateButton all read it, so they depend on an info reply having arrived.
    /// </summary>
    private SocialityInfoData mData = null;
    private int mInitRootDepth = 0;


    public override void Init()
    {
        base.Init();

        HideAllGroup();
    }

    /// <summary>
    /// Shifts every child UIPanel, inactive ones included, by the change between the root's current
    /// depth and originalDepth, which keeps their offsets from the root. Example: root 20 and
    /// originalDepth 0 move a child from 3 to 23. On the next open, root 30 and originalDepth 20
    /// move it from 23 to 33. The caller must store the returned root depth and pass it back on the
    /// next call.
    /// </summary>
    public static int AdjustWnd(GameObject Obj, int originalDepth)
    {
        var rootdepth = Obj.GetComponent<UIPanel>().depth;
        var panels = Obj.transform.GetComponentsInChildren<UIPanel>(true);
        for (int i = 0; i < panels.Length; i++)
        {
            var p = panels[i];
            if (p.gameObject == Obj)
                continue;
            p.depth = rootdepth + p.depth - originalDepth;
        }
        return rootdepth;
    }

    protected override void OnOpen(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(global::ResourceType.None);
        mDonateObj.CloseWindow();
        RequestData();
        mInitRootDepth = AdjustWnd(gameObject, mInitRootDepth);
        // Fixed depths above myPanel: the member list and daily log sit at +1, and the notice,
        // upgrade and setting groups at +3.
        mMemberListGroup.GetComponent<UIPanel>().depth = myPanel.depth + 1;
        mDailyLogGroup.GetComponent<UIPanel>().depth = myPanel.depth + 1;
        mSetNoticeGroup.GetComponent<UIPanel>().depth = myPanel.depth + 3;
        mUpdateGroup.GetComponent<UIPanel>().depth = myPanel.depth + 3;
        mSettingGroup.GetComponent<UIPanel>().depth = myPanel.depth + 3;
        // Opens the member list as the default tab only when no tab is active, so reopening keeps
        // the tab that was open.
        if (mMemberListGroup.gameObject.activeSelf == false &&
            mFacilitiesGroup.gameObject.activeSelf == false &&
            mDailyLogGroup.gameObject.activeSelf == false &&
            mCampaignGroup.gameObject.activeSelf == false)
            mMemberListGroup.OpenGroup();
    }

    protected override void OnFocusIn()
    {
        base.OnFocusIn();
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(global::ResourceType.None);
        // Focusing in repeats OnOpen, which requests fresh data. It then redraws from the data
        // already cached until the replies arrive.
        OnOpen();
        RefreshPanel();
        RefreshContribute();
    }

    protected override void OnClose()
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();
    }

    public void CloseButton()
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.SocialityPanel);
    }

    private void RefreshDonate(params object[] arg1)
    {
        var data = Singleton<DataManager>.Instance.getData<SocialityDonateData>();
        if (mDonateObj.gameObject.activeSelf == true)
            mDonateObj.RefreshPanel();
        // Copies the donation totals into the cached info so RefreshContribute shows them without
        // a new info request.
        mData.donateGold = data.donateGold;
        mData.maxDonateGold = data.maxDonateGold;
        mData.contribute = data.curContribute;
        mData.gold = data.allianceGolden;
        RefreshContribute();
    }

    private void RefreshPanel(params object[] arg1)
    {
        mData = Singleton<DataManager>.Instance.getData<SocialityInfoData>();
        // Assets are requested only when none are cached.
        if (SocialityAssetsData.getCurrent() == null)
            SocialityAssetsData.RequestAssets();

        if (mData != null)
        {
            mNameObj.text = mData.guildName;

            mChiefObj.text = mData.chiefName;
            mLevelObj.text = Tools.ToLevelString(mData.level);
            mIdObj.text = mData.number.ToString();
            mNumsObj.text = mData.curMemberCnt.ToString() + "/" + mData.maxMemberCnt.ToString();
            // A count of 1 switches the quit button to dissolve. OnClickQuit uses the same rule to
            // pick its dialog text.
            if (mData.curMemberCnt == 1)
                mQuitBtnLabel.text = Localization.Get("DissolveSociaty");
            else
                mQuitBtnLabel.text = Localization.Get("ExitSociaty");

            // A lvUpExp of 0 is shown as max level: a full bar and "MAX". Otherwise the bar is exp
            // / lvUpExp, so 150 of 600 gives 0.25.
            if (mData.pUpgradeData.lvUpExp == 0)
            {
                mExpProgressBar.value = 1;
                mExpLabel.text = mData.exp.ToString() + "/" + "MAX";
            }
            else
            {
                mExpProgressBar.value = mData.exp * 1.0f / mData.pUpgradeData.lvUpExp;
                mExpLabel.text = mData.exp.ToString() + "/" + mData.pUpgradeData.lvUpExp.ToString();
            }

            RefreshContribute();
            mScoreObj.text = mData.score.ToString();
            mNoticeObj.text = mData.notice;
            // Career 1 or 2 shows the leader controls, and any other value shows the member
            // controls.
            bool isLeader = SocialityInfoData.getCurrent().career == 2 || SocialityInfoData.getCurrent().career == 1;
            LeaderObj.SetActive(isLeader);
            MemberObj.SetActive(!isLeader);
            // If the upgrade window is still open when new info arrives, it is closed and the
            // upgrade result window is opened.
            if (mUpdateGroup.gameObject.activeSelf == true)
            {
                mUpdateGroup.OnClickClosePanel();
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.SocialityUpgradeResult);
            }
        }
    }

    private void RefreshAssets(params object[] arg1)
    {
        mDonateObj.RefreshPanel();
    }

    private void RefreshApplyList(params object[] arg1)
    {
        SocialityApplyData data = Singleton<DataManager>.Instance.getData<SocialityApplyData>();
        // The red dot is shown only when the apply list has at least one entry.
        ManageRedPoint.gameObject.SetActive(data.memberList.Count>0);
    }

    private void RefreshNotice(params object[] arg1)
    {
        // A notice change triggers a full re-request instead of a local update.
        RequestData();
    }

    private void RequestData()
    {
        // Both replies come back as separate events: SocialityInfoRequest reaches RefreshPanel and
        // SocialityApplyListRequest reaches RefreshApplyList.
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        SocialityInfoData.RequestSocialityInfo();
        SocialityApplyData.RequestApplyList();
    }

    private void RefreshContribute()
    {
        mContributeObj.text = mData.contribute.ToString();
        mGoldObj.text = mData.gold.ToString();
    }

    /// <summary>
    /// Closes all four tab groups. Each OnClick tab handler calls this before opening its own
    /// group.
    /// </summary>
    private void HideAllGroup()
    {
        mMemberListGroup.CloseGroup();
        mFacilitiesGroup.CloseGroup();
        mDailyLogGroup.CloseGroup();
        mCampaignGroup.CloseGroup();
    }

    public void OnClickMember()
    {
        HideAllGroup();
        mMemberListGroup.OpenGroup();
    }

    public void OnClickFacilities()
    {
        HideAllGroup();
        mFacilitiesGroup.OpenGroup();
    }

    public void OnClickLog()
    {
        HideAllGroup();
        mDailyLogGroup.OpenGroup();
    }

    public void OnClickCampaign()
    {
        HideAllGroup();
        mCampaignGroup.OpenGroup();
    }

    public void OnClickQuit()
    {
        string body = null;
        string title = null;
        if (mData.curMemberCnt == 1)
        {
            body = Localization.Get("SureDissolveSociaty");
            title = Localization.Get("DissolveSociaty");
        }
        else
        {
            body = Localization.Get("SureExitSociaty");
            title = Localization.Get("ExitSociaty");
        }
        var data = new DlgYesNoUIData(OnDlgResponse, title, body, DlgYesNoType.YesNo, string.Empty, string.Empty, true);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, data);
    }

    public void OnDlgResponse(int result)
    {
        // Only result 1 sends the quit request. The same request is used for both leaving and
        // dissolving.
        if (result == 1)
        {
            SocialityInfoData.RequestQuitSociality();
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        }
    }

    public void OnClickAssets()
    {
        mDonateObj.OnShow();
    }

    public void OnClickInfo()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RulePanel, RuleType.GuildRule);
    }

    public void OnClickManage()
    {
        mSettingGroup.OnShow();
    }

    public void OnSetNoticeButton()
    {
        mSetNoticeGroup.OnShow();
    }

    public void OnUpdateButton()
    {
        mUpdateGroup.OnShow(mData);
    }

    void OnEnable()
    {
        AddEventHandler(SocialityEvent.SocialityInfoRequest.ToString(), RefreshPanel);
        AddEventHandler(SocialityEvent.SocialityDonateRequest.ToString(), RefreshDonate);
        AddEventHandler(SocialityEvent.SocialityAssetsRequest.ToString(), RefreshAssets);
        AddEventHandler(SocialityEvent.SocialityModifyNoticeRequest.ToString(), RefreshNotice);
        AddEventHandler(SocialityEvent.SocialityApplyListRequest.ToString(), RefreshApplyList);
    }

    void OnDisable()
    {
        RemoveEventHandler(SocialityEvent.SocialityInfoRequest.ToString(), RefreshPanel);
        RemoveEventHandler(SocialityEvent.SocialityDonateRequest.ToString(), RefreshDonate);
        RemoveEventHandler(SocialityEvent.SocialityAssetsRequest.ToString(), RefreshAssets);
        RemoveEventHandler(SocialityEvent.SocialityModifyNoticeRequest.ToString(), RefreshNotice);
        RemoveEventHandler(SocialityEvent.SocialityApplyListRequest.ToString(), RefreshApplyList);
    }
}
