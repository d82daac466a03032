/*
 * Shows a shop whose goods come from SocialityShopData, laid out in pages by a PageTableView for
 * which this window is the delegate. Opening the window sends a shop request and opens the
 * DlgTipWait window; each of four sociality events then calls RefreshPanel, which rewrites the
 * labels, restarts a one-second timer and reloads the page view. CheckRefreshShop advances a local
 * copy of the server time each second and requests the shop again once that time passes the next
 * refresh time. When every item is bought, one extra request is sent per refresh period, guarded
 * by mSoldOutRefreshTime.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SocialityShop : UIWindow, PageTableViewDelegate
{
    public UILabel TipLabel;
    public UILabel NextRefreshTime;
    private GameObject m_shopItemPref;
    public UIPanel mScrollPanel;
    List<ShopItem> m_instanceList;

    SocialityShopData mOpenShopData;
    DateTime mRefreshTime;
    DateTime mNowTime;
    /// <summary>
    /// Refresh time for which a sold-out re-request was already sent; RefreshPanel compares it with
    /// mRefreshTime so that request goes out at most once per distinct refresh time.
    /// </summary>
    DateTime mSoldOutRefreshTime;
    public PagePoint mPagePoint;
    public PageTableView stagePageControll;
    public GameObject LeftButton;
    public GameObject RightButton;
    public UILabel mContributeLabel;
    public UILabel mDiamondLabel;

    #region UIWindow
    public override void Init()
    {
        m_shopItemPref = (GameObject)Resources.Load("UIs/SHop/SHopItem");
        m_instanceList = new List<ShopItem>();
        stagePageControll.setDelegate(this, 630f, 3, 1, 480f, 2); 
    }

    protected override void OnOpen(params object[] args)
    {
        // request social shop
        SocialityShopData.RequestSocialityShop();
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
    }

    private void RefreshPanel(params object[] args)
    {
        SocialityInfoData data_n = Singleton<DataManager>.Instance.getData<SocialityInfoData>();
        if (data_n != null)
        {
            mContributeLabel.text = data_n.contribute.ToString();
        }
        else
        { mContributeLabel.text = "0";   }
        mDiamondLabel.text = PlayerDetailData.getCurrent().diamond.ToString();

        mScrollPanel.depth = this.myPanel.depth + 1;

        mOpenShopData = Singleton<DataManager>.Instance.getData<SocialityShopData>();
        // thisTime and nextTime are divided by 1000 before Tools.GetTime, so they count in
        // thousandths of the unit GetTime takes, and integer division drops any remainder;
        // CheckRefreshShop steps thisTime by 1000, one unit per tick.
        mNowTime = Tools.GetTime(mOpenShopData.thisTime / 1000);
        mRefreshTime = Tools.GetTime(mOpenShopData.nextTime / 1000);
        // Cancelling first keeps repeated refreshes from stacking several timers; the new timer
        // fires at once (delay 0) and then every second.
        CancelInvoke("CheckRefreshShop");
        InvokeRepeating("CheckRefreshShop", 0, 1.0f);

        // Only the hour of the refresh time is shown and minutes are always ":00", e.g. hour 9
        // gives "09:00".
        string data = string.Format("{0:D2}", mRefreshTime.Hour) + ":00";
        // The tomorrow/today choice compares against the device clock, DateTime.Now, not the
        // server time held in mNowTime.
        if (mRefreshTime.Date > DateTime.Now.Date)
        {
            NextRefreshTime.text = string.Format(Localization.Get("NextRefreshTomorrowTime"), data);
        }
        else
        {
            NextRefreshTime.text = string.Format(Localization.Get("NextRefreshTodayTime"), data);
        }

        // request stays true only if every member has isBuy == 1; an empty member list also leaves
        // it true.
        bool request = true;
        foreach (var info in mOpenShopData.memberList)
        {
            request &= info.isBuy == 1;
        }
        // The shop response raises SocialityShopRequest, which calls RefreshPanel again; without
        // the mSoldOutRefreshTime check a still sold-out shop would request again on every
        // response.
        if (request && mRefreshTime != mSoldOutRefreshTime)
        {
            // request social shop once per refresh period
            mSoldOutRefreshTime = mRefreshTime;
            SocialityShopData.RequestSocialityShop();
        }

        this.OnIconButton();

        // Makes the page view query numberOfCellInTableView and configCellAtIndex again, so
        // mOpenShopData must be set before this call.
        stagePageControll.reloadData();
    }

    public void CheckRefreshShop()
    {
        // Once the local clock passes the refresh time, one request is sent and the timer stops;
        // RefreshPanel starts it again when the response arrives.
        if (mNowTime.Ticks > mRefreshTime.Ticks)
        {
            SocialityShopData.RequestSocialityShop();
            CancelInvoke("CheckRefreshShop");
        }
        else
        {
            // Adding 1000 advances mNowTime by one GetTime unit, matching the one-second repeat
            // rate of the timer.
            mOpenShopData.thisTime += 1000;
            mNowTime = Tools.GetTime(mOpenShopData.thisTime / 1000);
        }
    }

    public void OnRefreshButton()
    {
        // show dlg to refresh
        ShopMetadata pShopData = ShopDataStore.getShopMetaData(mOpenShopData.shopId);
        string nTypeName = ShopDataStore.getCostResStrByType(pShopData.moneyType);
        string nTipMsg = string.Format(Localization.Get("HonnourShopRefreshTips"), pShopData.refreshMoneyNumber, nTypeName);
        DlgYesNoUIData refreshData = new DlgYesNoUIData(new EventWithOneArg<int>(this.OnDlgResponse), string.Empty, nTipMsg,
            DlgYesNoType.YesNo, string.Empty, string.Empty, true);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, refreshData);
    }

    public void OnDlgResponse(int result)
    {
        // Only a result of 1 sends the reset; the reset event then calls RefreshPanel to redraw
        // the shop.
        if (result == 1)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
            SocialityShopData.RequestResetSocialityShop();
        }
    }

    protected override void OnClose()
    {
        // clear item
        ClearInstanceList();
        // Stops the timer so CheckRefreshShop does not keep requesting the shop while the window
        // is closed.
        CancelInvoke("CheckRefreshShop");
    }

    public void OnCloseButton()
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.SocialityShop, true);
    }

    public void OnIconButton()
    {
        ShowTip();
    }

    public void OnSellerButton()
    {
        Tools.ShopIconCount();
        ShowTip();
    }

    private void ShowTip()
    {
        ShopMetadata data = ShopDataStore.getShopMetaData(mOpenShopData.shopId);
        // Random.Range with int bounds excludes the upper bound, so index runs from 0 to Length -
        // 1; with no metadata or an empty dialogue list the tip text is left unchanged.
        if (data != null && data.dialogueID.Length > 0)
        {
            int index = UnityEngine.Random.Range(0, data.dialogueID.Length);
            int dialogueId = data.dialogueID[index];
            ConversionMetadata conversetionData = ConversionDataStore.getDataByID(dialogueId);
            this.TipLabel.text = Localization.Get(conversetionData.contentID.ToString());
        }
    }

    private void ClearInstanceList()
    {
        // Destroys the ShopItem objects held in m_instanceList, then empties the list.
        foreach (var instance in m_instanceList)
        {
            UnityEngine.GameObject.Destroy(instance.gameObject);
        }
        m_instanceList.Clear();
    }

    void OnEnable()
    {
        // Every subscription here is removed in OnDisable, and all four sociality events redraw
        // the panel through RefreshPanel.
        FingerGestures.OnSwipe += OnSwipeEvent;

        base.AddEventHandler(SocialityEvent.SocialityInfoRequest.ToString(), this.RefreshPanel);
        base.AddEventHandler(SocialityEvent.SocialityShopRequest.ToString(), this.RefreshPanel);
        base.AddEventHandler(SocialityEvent.SocialityShopBuyRequest.ToString(), this.RefreshPanel);
        base.AddEventHandler(SocialityEvent.SocialityShopResetRequest.ToString(), this.RefreshPanel);
    }

    void OnDisable()
    {
        FingerGestures.OnSwipe -= OnSwipeEvent;
        base.RemoveEventHandler(SocialityEvent.SocialityInfoRequest.ToString(), this.RefreshPanel);
        base.RemoveEventHandler(SocialityEvent.SocialityShopRequest.ToString(), this.RefreshPanel);
        base.RemoveEventHandler(SocialityEvent.SocialityShopBuyRequest.ToString(), this.RefreshPanel);
        base.RemoveEventHandler(SocialityEvent.SocialityShopResetRequest.ToString(), this.RefreshPanel);
    }

    private void OnSwipeEvent(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        // A right swipe goes to the previous page and a left swipe to the next; other directions
        // do nothing.
        if (direction == FingerGestures.SwipeDirection.Right)
            Previous();
        else if (direction == FingerGestures.SwipeDirection.Left)
            Next();
    }

    #endregion UIWindow

    #region PageTableView Delegate
    public int numberOfCellInTableView(PageTableView pPageTable)
    {
        return mOpenShopData.memberList.Count;
    }

    public PageTableViewCell configCellAtIndex(PageTableView pPageTable, int pIndex)
    {     
        // Each call creates a new ShopItem under the table object and initialises it with the
        // member at pIndex and the shop id cast to ShopType.
        GameObject viewItem = NGUITools.AddChild(pPageTable.gameObject, m_shopItemPref);
        ShopItem item = viewItem.GetComponent<ShopItem>();
        item.Init(mOpenShopData.memberList[pIndex], (ShopType)mOpenShopData.shopId);
        return item.GetComponent<PageTableViewCell>();
    }

    public void finishLoad(PageTableView pPageTable, int pNullCount)
    {
        // currentPageIndex is treated as 1-based here: the left button hides on page 1, and
        // SetPageTip below receives currentPageIndex - 1.
        if (pPageTable.currentPageIndex <= 1)
        {
            LeftButton.SetActive(false);
        }
        else
        {
            LeftButton.SetActive(true);
        }
        // Six items per page with float division so the ceiling counts a partial page, e.g. 13
        // items give 13 / 6 = 2.17, rounded up to 3 pages; 0 items give 0 pages, so the right
        // button hides.
        int pMaxIndex = Mathf.CeilToInt(mOpenShopData.memberList.Count / (3f * 2));
        if (pPageTable.currentPageIndex >= pMaxIndex)
        {
            RightButton.SetActive(false);
        }
        else
        {
            RightButton.SetActive(true);
        }

        mPagePoint.SetPageTip(pPageTable.currentPageIndex - 1, pMaxIndex);
    }

    public void Next()
    {
        this.stagePageControll.nextPage();
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.PageTurn);
    }

    public void Previous()
    {
        this.stagePageControll.lastPage();
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.PageTurn);
    }
    #endregion PageTableView Delegate
}
