/*
 * Lists sociality entries one page at a time and shows a countdown while a punishment time is
 * active. OnOpen shows the create button only when the player's guildID is not positive, requests
 * page 1 and opens a wait dialog. The server's replies arrive as events: RefreshPanel and
 * RefreshSearchPanel read SocialityListData, and RefreshApply reads SocialityApplyResultData, all
 * from DataManager. Rows are pooled in mMemberList and reused across pages, and new ones are
 * cloned from the hidden prototype only when a page has more entries than the pool. Dragging the
 * scroll view past its upper or lower threshold requests the next or previous page.
 */
using UnityEngine;
using System.Collections.Generic;



public class SocialityList : UIWindow
{
    public GameObject mItemPhototype;
    public UIScrollView mScrollView;
    public UIGrid mTab;
    public GameObject mPunishObj;
    public UILabel mPunishTimeLabel;
    public SocialityCreate mCreateObj;
    public SocialityFind mFindObj;

    public GameObject mCreateBtn;

    /// <summary>
    /// Latest list snapshot from DataManager, or null until the first reply. Update and
    /// OnScrollDragOver do nothing with it while it is null.
    /// </summary>
    private SocialityListData mData = null;
    /// <summary>
    /// Holds the root depth that AdjustWnd returned last time, so each open shifts child panels
    /// only by the change in root depth.
    /// </summary>
    private int mInitRootDepth = 0;
    /// <summary>
    /// Set by RefreshPanel and consumed by the next Update. RefreshSearchPanel clears it so the
    /// drag amount it sets is not reset afterwards.
    /// </summary>
    private bool mbNeedAdjustScroll = false;

    private bool mbHasSociality = false;

    /// <summary>
    /// Vertical spacing between rows in local units. The row at index n is placed at y = 80 * n.
    /// </summary>
    private int nItemDistance = 80;


    /// <summary>
    /// Row n shows entry n of mData.memberList. Rows beyond the current page's count are hidden,
    /// not destroyed.
    /// </summary>
    List<SocialityListItemPhototype> mMemberList = new List<SocialityListItemPhototype>();

    private void Awake()
    {
        mCreateObj.gameObject.SetActive(false);
        mFindObj.gameObject.SetActive(false);

        mItemPhototype.SetActive(false);
    }

    void Update()
    {
        if(mbNeedAdjustScroll)
        {
            mScrollView.ResetPosition();
            mbNeedAdjustScroll = false;
        }

        if(mData!=null && mData.punishTime>0)
        {
            // Counts whole seconds. With frames of 0.6 s, the second frame brings the total to
            // 1.2, which is over 1, so one second is removed from punishTime and 0.2 carries over.
            mTimePassed += Time.deltaTime;
            if(mTimePassed>1.0f)
            {
                mTimePassed--;
                mData.punishTime--;
                if(mData.punishTime<=0)
                {
                    mPunishObj.SetActive(false);
                }
                else
                {
                    RefreshPunshTime(mData.punishTime);
                }
            }
        }
    }

    protected override void OnOpen(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(global::ResourceType.None);

        mPunishObj.SetActive(false);

        // A positive guildID counts as already belonging to one. The same flag hides the apply
        // button on every row through Init.
        mbHasSociality = (PlayerDetailData.getCurrent().guildID > 0) ? true : false;
        mCreateBtn.SetActive(!mbHasSociality);

        RequestData(1);

        mInitRootDepth = SocialityLobby.AdjustWnd(gameObject, mInitRootDepth);
    }

    protected override void OnClose()
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();
    }

    protected override void OnFocusIn()
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(global::ResourceType.None);
    }

    void OnEnable()
    {
        // Each handler added here is removed in OnDisable. Apply and apply-cancel replies share
        // RefreshApply.
        AddEventHandler(SocialityEvent.SocialityListRequest.ToString(), RefreshPanel);
        AddEventHandler(SocialityEvent.SocialityFindRequest.ToString(), RefreshSearchPanel);
        AddEventHandler(SocialityEvent.SocialityApplyRequest.ToString(), RefreshApply);
        AddEventHandler(SocialityEvent.SocialityApplyCancelRequest.ToString(), RefreshApply);

        mScrollView.onDragFinished += OnScrollDragOver;
    }

    void OnDisable()
    {
        RemoveEventHandler(SocialityEvent.SocialityListRequest.ToString(), RefreshPanel);
        RemoveEventHandler(SocialityEvent.SocialityFindRequest.ToString(), RefreshSearchPanel);
        RemoveEventHandler(SocialityEvent.SocialityApplyRequest.ToString(), RefreshApply);
        RemoveEventHandler(SocialityEvent.SocialityApplyCancelRequest.ToString(), RefreshApply);

        mScrollView.onDragFinished -= OnScrollDragOver;
    }

    public void CloseButton()
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.SocialityListPanel);
    }

    private void RefreshSearchPanel(params object[] arg1)
    {
        mFindObj.OnClickClosePanel();
        RefreshPanel(arg1);

        if(mData!=null)
        {
            mScrollView.ResetPosition();
            // Finds the 1-based position of the first selected entry. If none is selected, the
            // result is Count + 1.
            int nSetItemIndex = 1;
            foreach (var item in mData.memberList)
            {
                if(item.isSelected)
                {
                    break;
                }
                nSetItemIndex++;
            }
            // Maps the position within a block of 10 to a 0..1 drag amount. Position 5 gives (4 %
            // 10) / 9 ≈ 0.44, position 10 gives 9 / 9 = 1, and position 11 wraps back to 0.
            float nPageIndex = (nSetItemIndex - 1) % 10*1.0f / 9;
            mScrollView.SetDragAmount(0, nPageIndex, false);

            mbNeedAdjustScroll = false;
        }
    }

    private void RefreshPanel(params object[] arg1)
    {        
        mData = Singleton<DataManager>.Instance.getData<SocialityListData>();
        if(mData!=null)
        {
            // The punish panel is only switched on here. It is hidden in OnOpen and when Update's
            // countdown reaches zero.
            if(mData.punishTime>0)
            {
                mPunishObj.SetActive(true);
                RefreshPunshTime(mData.punishTime);
            }

            int nItemCount = 0;
            // nItemCount always equals ixListData, so every row, reused or new, is placed at
            // nItemDistance times its index.
            for (int ixListData=0; ixListData < mData.memberList.Count; ++ixListData)
            {
                if (ixListData < mMemberList.Count)
                {
                    var pItem = mMemberList[ixListData];
                    pItem.Init(mData.memberList[ixListData], mbHasSociality);
                    pItem.gameObject.SetActive(true);
                    pItem.gameObject.transform.localPosition = new Vector3(0, nItemDistance* nItemCount++ , 0);
                    continue;
                }

                GameObject ExclusiveItem = NGUITools.AddChild(mTab.gameObject, mItemPhototype);
                ExclusiveItem.SetActive(true);
                var pPhotoType = ExclusiveItem.GetComponent<SocialityListItemPhototype>();
                pPhotoType.Init(mData.memberList[ixListData], mbHasSociality);

                pPhotoType.gameObject.transform.localPosition = new Vector3(0, nItemDistance*nItemCount++, 0);
                
                mMemberList.Add(pPhotoType);
            }

            // Example: with 12 pooled rows and 7 entries, rows 7 to 11 are hidden and kept for
            // later pages.
            if (mMemberList.Count > mData.memberList.Count)
            {
                for (int ix = mData.memberList.Count; ix < mMemberList.Count; ++ix)
                {
                    mMemberList[ix].gameObject.SetActive(false);
                }
            }

            // Lets the NGUI grid lay out its active children, then asks Update to reset the scroll
            // position on the next frame.
            mTab.Reposition();
            mbNeedAdjustScroll = true;
        }
    }

    private void RefreshApply(params object[] arg1)
    {
        SocialityApplyResultData data = Singleton<DataManager>.Instance.getData<SocialityApplyResultData>();
        if (data != null)
        {
            // A positive join closes this list and opens the sociality panel. Otherwise only the
            // row whose id equals allianceId has its button label updated.
            if(data.join>0)
            {
                Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.SocialityListPanel, false);
                Singleton<UIWindowManager>.Instance.worldUIInstance.OpenSocialityPanel(1);
            }
            else
            {
                foreach (var item in mMemberList)
                {
                    if(item.GetSociatyID()== data.allianceId)
                    {
                        item.SetBtnState(data.isApply);
                    }
                }
            }
        }
    }

    //请求
    private void RequestData(int page)
    {
        SocialityListData.RequestSocialityList(page);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }
    //惩罚时间
    private float mTimePassed = 0;
    /// <summary>
    /// Formats the seconds as H:MM:SS when there are hours, otherwise MM:SS. For example, 3725
    /// becomes "1:02:05" and 125 becomes "02:05".
    /// </summary>
    private void RefreshPunshTime(int nSeconds)
    {         
        int nHour = nSeconds / 3600;
        nSeconds = nSeconds % 3600;
        int nMinus = nSeconds / 60;
        nSeconds = nSeconds % 60;

        if (nHour > 0)
            mPunishTimeLabel.text = string.Format("{0}:{1:D2}:{2:D2}", nHour, nMinus, nSeconds);
        else
            mPunishTimeLabel.text = string.Format("{0:D2}:{1:D2}", nMinus, nSeconds);
    }

    //创建按钮
    public void OnClickCreate()
    {
        mCreateObj.OnShow();
    }

    //查找按钮
    public void OnClickFind()
    {
        mFindObj.OnShow();
    }


    public void OnScrollDragOver()
    {
        if(mData != null)
        {
            // Above 680 the next page is requested if it does not pass totalPage, and below 0 the
            // previous page is requested if it is above 0. With curPage 3 of 3, an upward drag
            // sends nothing.
            if (mScrollView.transform.localPosition.y > 680)
            {
                int nNetPage = mData.curPage + 1;
                if (nNetPage <= mData.totalPage)
                {
                    RequestData(nNetPage);
                }
            }
            else if (mScrollView.transform.localPosition.y < 0)
            {
                int nNetPage = mData.curPage - 1;
                if (nNetPage > 0)
                {
                    RequestData(nNetPage);
                }
            }
        }
    }
}
