/*
 * The management window of a sociality. When it opens, it reads the viewer's SocialityInfoData and
 * shows the notice, setting and upgrade buttons only when the career equals the chief job. It then
 * hides the three sub-windows and requests the apply list behind a wait dialog. Server results
 * arrive as events that OnEnable registers. RefreshPanel rebuilds the applicant rows from
 * SocialityApplyData, reusing pooled rows, and raises a flag so that Update resets the scroll view
 * once on a later frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class SocialityManage : UIWindow 
{
    public GameObject mWndRoot;
    public SocialityNoticeSettingWnd mNoticeWnd;
    public SocialitySettingWnd mSettingWnd;
    public SocialityUpgradeWnd mUpgradeWnd;
    public GameObject mNoticeBtnObj;
    public GameObject mSettingBtnObj;
    public GameObject mUpgradeBtnObj;
    public UIScrollView mScrollView;
    public UIGrid mTab;
    /// <summary>
    /// Passed to SocialityLobby.AdjustWnd and replaced by its return value on every open, so the
    /// value carries over from one opening to the next.
    /// </summary>
    private int mInitRootDepth;
    /// <summary>
    /// Set by RefreshPanel and cleared by Update after one ResetPosition, so the scroll reset runs
    /// on a later frame than the list rebuild.
    /// </summary>
    private bool mbNeedAdjustScroll;
    private SocialityApplyData mData;
    private SocialityInfoData mInfoData;
    public GameObject mItemPhototype;
    /// <summary>
    /// Vertical spacing of the rows: the row at position i gets local y = 80 * i, so the third
    /// applicant (i = 2) is placed at y = 160 before mTab.Reposition runs.
    /// </summary>
    private int nItemDistance = 80;
    /// <summary>
    /// Pool of row components that only grows; rows beyond the current applicant count are hidden
    /// rather than destroyed, so they can be reused on the next refresh.
    /// </summary>
    private List<SocialityApplyItemPhototype> mMemberList = new List<SocialityApplyItemPhototype>();

    /// <summary>
    /// The row template and the three chief-only buttons start hidden; OnOpen turns the buttons on
    /// once the viewer's career is known.
    /// </summary>
    void Awake()
    {
        mWndRoot.SetActive(true);
        mItemPhototype.SetActive(false);

		mNoticeBtnObj.SetActive(false);

		mSettingBtnObj.SetActive(false);

		mUpgradeBtnObj.SetActive(false);
    }

    void Update()
    {
        if (mbNeedAdjustScroll)
        {
            mScrollView.ResetPosition();
            mbNeedAdjustScroll = false;
        }
    }

    protected override void OnOpen(params object[] args)
    {
        mInfoData = DataManager.Instance.getData<SocialityInfoData>();

        if (mInfoData.career == (int)SocialityMemberJob.SocialityMember_Chief)
        {
            mNoticeBtnObj.SetActive(true);
            mSettingBtnObj.SetActive(true);
            mUpgradeBtnObj.SetActive(true);
        }
        else
        {
            mNoticeBtnObj.SetActive(false);
            mSettingBtnObj.SetActive(false);
            mUpgradeBtnObj.SetActive(false);
        }

        // The resource bar is reduced here and again in OnFocusIn when the window regains focus;
        // OnClose restores it with RecoveryResourceBar.
        UIWindowManager.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
        mNoticeWnd.gameObject.SetActive( false );
        mSettingWnd.gameObject.SetActive(false);
        mUpgradeWnd.gameObject.SetActive(false);
        mInitRootDepth = SocialityLobby.AdjustWnd( gameObject, mInitRootDepth );
        // The reply raises SocialityApplyListRequest, which RefreshPanel handles.
        RequestData();
    }

    protected override void OnClose()
    {
        UIWindowManager.Instance.worldUIInstance.RecoveryResourceBar();
    }

    protected override void OnFocusIn()
    {
        UIWindowManager.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
    }

    /// <summary>
    /// Handlers are attached only while the object is active; OnDisable must remove the same event
    /// and handler pairs, or the handlers would fire on a disabled window.
    /// </summary>
    void OnEnable()
    {
        AddEventHandler(SocialityEvent.SocialityApplyListRequest.ToString(), RefreshPanel);
        AddEventHandler(SocialityEvent.SocialityApplyAgreeRequest.ToString(), RefreshPanel);
        AddEventHandler(SocialityEvent.SocialityApplyRejectRequest.ToString(), RefreshPanel);
        AddEventHandler(SocialityEvent.SocialityModifyNoticeRequest.ToString(), RefreshNotice);
        AddEventHandler(SocialityEvent.SocialityInfoRequest.ToString(), RefreshUpgrade);
    }

    void OnDisable()
    {
        RemoveEventHandler(SocialityEvent.SocialityApplyListRequest.ToString(), RefreshPanel);
        RemoveEventHandler(SocialityEvent.SocialityApplyAgreeRequest.ToString(), RefreshPanel);
        RemoveEventHandler(SocialityEvent.SocialityApplyRejectRequest.ToString(), RefreshPanel);
        RemoveEventHandler(SocialityEvent.SocialityModifyNoticeRequest.ToString(), RefreshNotice);
        RemoveEventHandler(SocialityEvent.SocialityInfoRequest.ToString(), RefreshUpgrade);
    }

    void RefreshNotice(params object[] arg1)
    {
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("SetSuccess"));
        mNoticeWnd.OnClickClosePanel();
    }

    /// <summary>
    /// Re-reads the info data, pushes it into the upgrade window only if that window is visible,
    /// and then opens the upgrade result window in either case.
    /// </summary>
    void RefreshUpgrade(params object[] arg1)
    {
        mInfoData = DataManager.Instance.getData<SocialityInfoData>();
        if (mUpgradeWnd.gameObject.activeSelf)
        {
            mUpgradeWnd.OnShow(mInfoData);
        }
        UIWindowManager.Instance.OpenWindow(WindowID.SocialityUpgradeResult);
    }

    void RefreshSetting(params object[] arg1)
    {
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("SetSuccess"));
        SocialityEnterConditionData data = DataManager.Instance.getData<SocialityEnterConditionData>();
        if (data != null && mInfoData != null)
        {
            mInfoData.needApproval = data.needApproval;
            mInfoData.minApprovalLevel = data.minApprovalLevel;
        }
    }

    /// <summary>
    /// Walks the applicant list by index. Rows that already exist in the pool are re-initialised
    /// and shown; past the pool's end, a new row is cloned from the template under mTab and added
    /// to the pool. For example, with 5 pooled rows and 3 applicants, rows 0 to 2 are reused and
    /// rows 3 and 4 are hidden below. If no data is stored, the panel is left as it is.
    /// </summary>
    void RefreshPanel(params object[] arg1)
    {
        mData = DataManager.Instance.getData<SocialityApplyData>();
        if (mData != null)
        {
            int index = 0;
            for (int i = 0; i < mData.memberList.Count; ++i)
            {
                if (i < mMemberList.Count)
                {
                    SocialityApplyItemPhototype photoObj = mMemberList[i];
                    photoObj.Init(mData.memberList[i]);
                    photoObj.gameObject.SetActive(true);
                    photoObj.gameObject.transform.localPosition = new Vector3(0, nItemDistance * (index++));
                }
                else
                {
                    GameObject obj = NGUITools.AddChild(mTab.gameObject, mItemPhototype);
                    obj.SetActive(true);
                    SocialityApplyItemPhototype photoObj = obj.GetComponent<SocialityApplyItemPhototype>();
                    photoObj.Init(mData.memberList[i]);
                    photoObj.gameObject.transform.localPosition = new Vector3(0, nItemDistance * (index++));
                    mMemberList.Add(photoObj);
                }
            }
            // Hides leftover pooled rows so that a shorter list does not leave stale entries
            // visible.
            if (mMemberList.Count > mData.memberList.Count)
            {
                for (int i = mData.memberList.Count; i < mMemberList.Count; ++i)
                {
                    mMemberList[i].gameObject.SetActive(false);
                }
            }
            mTab.Reposition();
            mbNeedAdjustScroll = true;
        }
    }

    void RequestData()
    {
        // The wait dialog opened here stays open until something else closes it.
        SocialityApplyData.RequestApplyList();
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    public void OnClickClosePanel()
    {
        UIWindowManager.Instance.CloseWindow(WindowID.SocialityManage);
    }

    public void ClickSetting()
    {
        if (mInfoData != null)
        {
            mSettingWnd.OnShow();
        }
		else
        {
			mSettingWnd.OnShow();
        }
    }

    public void ClickLog()
    {
        mNoticeWnd.OnShow();
    }

    /// <summary>
    /// A null pUpgradeData is not treated as the maximum level, so in that case the upgrade window
    /// opens.
    /// </summary>
    public void ClickUpgrade()
    {
        //如果已经是最高级公会，提示用户已达到最高级公会
        if (mInfoData.pUpgradeData != null && mInfoData.pUpgradeData.lvUpExp == 0)
        {
            UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("SocialityLevMax"));
        }
        else
        mUpgradeWnd.OnShow(mInfoData);
    }
}
