/*
 * Runs the honour shop window: it requests shop data on open, and the handlers registered in
 * OnEnable redraw the panel through RefreshPanel whenever a shop response or player detail event
 * arrives. RefreshPanel stores the shop data in mOpenShopData, which the page table callbacks then
 * read, so it has to run before the table asks for cells. A once-per-second CheckRefreshShop timer
 * advances a local copy of the server clock and asks for a new shop when the refresh time passes.
 * The refresh button asks for confirmation before it sends a reset request.
 */
using UnityEngine;
using System.Collections.Generic;

public class RelicShopPanel : UIWindow, PageTableViewDelegate
{
    #region UI参数
    public UILabel TipsLabel;
    public UILabel HonourLabel;
    public UILabel DiamondLabel;
    public UILabel NextRefreshTime;
    #endregion
    /// <summary>
    /// Loaded once in Init and cloned for every cell that configCellAtIndex builds.
    /// </summary>
    private GameObject m_shopItemPref;
    public UIPanel mScrollPanel;
    private List<ShopItem> m_instanceList;
    private OpenShopData mOpenShopData;
    /// <summary>
    /// mRefreshTime is the next scheduled refresh and mNowTime is the server time, which
    /// CheckRefreshShop moves forward locally; mSoldOutRefreshTime remembers the refresh time for
    /// which a sold-out re-request was already sent.
    /// </summary>
    private System.DateTime mRefreshTime;
    private System.DateTime mNowTime;
    private System.DateTime mSoldOutRefreshTime;
    public PagePoint mPagePoint;
    public PageTableView stagePageControll;
    public GameObject LeftButton;
    public GameObject RightButton;

    public override void Init()
    {
        m_shopItemPref = (GameObject)Resources.Load("UIs/SHop/SHopItem");
        m_instanceList = new List<ShopItem>();
        stagePageControll.setDelegate(this, 630f, 3, 1, 480f, 2);      //每次显示个数
    }

    protected override void OnOpen(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
        if (Singleton<UIWindowManager>.Instance.GetWindow(WindowID.ReliceDefendMainPanle) != null)
        {
            // The window stacks just above the relic defend main panel when that panel is open;
            // otherwise it keeps its own depth.
            myPanel.depth = Singleton<UIWindowManager>.Instance.GetWindowDepth(WindowID.ReliceDefendMainPanle) + 1;
        }
        // The scroll panel sits one level above the window so the goods list draws over it.
        mScrollPanel.depth = myPanel.depth + 1;
        OpenShopData.requestOpenShop(ShopType.HonourShop);
    }

    protected override void OnFocusIn()
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.ShowSingleResource(ResourceType.None);
    }

    void RefreshPanel(params object[] args)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
        mOpenShopData = Singleton<DataManager>.Instance.getData<OpenShopData>();
        // Shop timestamps are divided by 1000 before Tools.GetTime, which turns milliseconds into
        // whole seconds.
        mNowTime = Tools.GetTime(mOpenShopData.shopData.thisTime / 1000L);
        mRefreshTime = Tools.GetTime(mOpenShopData.shopData.nextTime / 1000L);
        HonourLabel.text = PlayerDetailData.getCurrent().honour.ToString();
        DiamondLabel.text = PlayerDetailData.getCurrent().diamond.ToString();
        // Every response calls RefreshPanel, so the old timer is cancelled first to keep only one
        // running; the new one fires at once and then every second.
        CancelInvoke("CheckRefreshShop");
        InvokeRepeating("CheckRefreshShop", 0, 1);
        // Only the hour is shown and the minutes are always written as 00, so a refresh at 21:30
        // reads "21:00".
        string timeStr = string.Format("{0:D2}", mRefreshTime.Hour) + ":00";
        // The day test uses the device date from DateTime.Now, not the server time held in
        // mNowTime.
        if (mRefreshTime.Date > System.DateTime.Now.Date)
        {
            NextRefreshTime.text = string.Format(Localization.Get("NextRefreshTomorrowTime"), timeStr);
        }
        else
        {
            NextRefreshTime.text = string.Format(Localization.Get("NextRefreshTodayTime"), timeStr);
        }

        // An empty goods list leaves this true, so it also counts as sold out.
        bool tIsAllBuy = true;
        foreach (GoodsData goodsData in mOpenShopData.shopData.goodsDataList)
        {
            tIsAllBuy &= (goodsData.isBuy == 1);
        }
        // A shop response runs RefreshPanel again, so while the goods stay sold out this guard
        // limits it to one request until nextTime changes.
        if (tIsAllBuy && mRefreshTime != mSoldOutRefreshTime)
        {
            // once per refresh period
            mSoldOutRefreshTime = mRefreshTime;
            OpenShopData.requestOpenShop(ShopType.HonourShop);
        }

        OnHeroIconButton();
        stagePageControll.reloadData();
    }

    public void CheckRefreshShop()
    {
        // After the request the timer stops, and the RefreshPanel that handles the response starts
        // it again.
        if (mNowTime.Ticks > mRefreshTime.Ticks)
        {
            OpenShopData.requestOpenShop(ShopType.HonourShop);
            CancelInvoke("CheckRefreshShop");
        }
        else
        {
            // This writes into the shared shop data, adding 1000 ms each tick so that thisTime
            // keeps pace with the one-second timer.
            mOpenShopData.shopData.thisTime += 1000;
            mNowTime = Tools.GetTime(mOpenShopData.shopData.thisTime / 1000L);
        }
    }

    public void OnRefreshButton()
    {
        // Only the confirmation text is built here, from the refresh cost and currency of shop
        // meta 2; the reset is sent in OnDlgResponse.
        string resType = ShopDataStore.getCostResStrByType(ShopDataStore.getShopMetaData(2).moneyType);

        string tTips = string.Format(Localization.Get("HonnourShopRefreshTips"), ShopDataStore.getShopMetaData(2).refreshMoneyNumber, resType);

        DlgYesNoUIData tUIData = new DlgYesNoUIData(this.OnDlgResponse, string.Empty, tTips, DlgYesNoType.YesNo);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, tUIData);
    }

    public void OnDlgResponse(int result)
    {
        // A result of 1 means Yes; the wait dialog opened here is closed by RefreshPanel when the
        // reset response arrives.
        if (result == 1)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
            ResetShopData.requestOpenShop(2);
        }
    }

    protected override void OnClose()
    {
        Singleton<UIWindowManager>.Instance.worldUIInstance.RecoveryResourceBar();
        ClearInstanceList();
        // Without this the CheckRefreshShop timer would keep ticking after the window is closed.
        CancelInvoke("CheckRefreshShop");
    }

    public void OnHeroIconButton()
    {
        ShowTip();
    }

    public void OnSellerButton()
    {
        Tools.ShopIconCount();
        ShowTip();
    }

    public void ShowTip()
    {
        int[] tIds = ShopDataStore.getShopMetaData(2).dialogueID;
        // Random.Range with ints excludes the upper bound, so any index from 0 to Length-1 can be
        // picked; dialogueID needs at least one entry.
        int tId = tIds[Random.Range(0, tIds.Length)];
        TipsLabel.text = Localization.Get(ConversionDataStore.getDataByID(tId).contentID.ToString());
    }

    public void OnCloseButton()
    {
        CloseWindow();
    }

    void ClearInstanceList()
    {
        foreach (ShopItem instance in m_instanceList)
        {
            Destroy(instance.gameObject);
        }
        m_instanceList.Clear();
    } 

#region PageTableView 方法

    /// <summary>
    /// The subscriptions are added here and removed in OnDisable, so the panel only reacts while it
    /// is active; all four events go to RefreshPanel.
    /// </summary>
    void OnEnable()
    {
        FingerGestures.OnSwipe += OnSwipeEvent;
        AddEventHandler(ShopEvent.ShopDataRespose.ToString(), RefreshPanel);
        AddEventHandler(ShopEvent.BuyItemResponse.ToString(), RefreshPanel);
        AddEventHandler(ShopEvent.ResetItemResponse.ToString(), RefreshPanel);
        AddEventHandler(PlayerDataEvent.PlayerDetailEvent.ToString(), RefreshPanel);
    }

    void OnDisable()
    {
        FingerGestures.OnSwipe -= OnSwipeEvent;
        RemoveEventHandler(ShopEvent.ShopDataRespose.ToString(), RefreshPanel);
        RemoveEventHandler(ShopEvent.BuyItemResponse.ToString(), RefreshPanel);
        RemoveEventHandler(ShopEvent.ResetItemResponse.ToString(), RefreshPanel);
        RemoveEventHandler(PlayerDataEvent.PlayerDetailEvent.ToString(), RefreshPanel);
    }

    /// <summary>
    /// A right swipe turns back and a left swipe turns forward; other directions are ignored.
    /// </summary>
    void OnSwipeEvent(Vector2 startPos, FingerGestures.SwipeDirection direction, float velocity)
    {
        if (direction == FingerGestures.SwipeDirection.Right)
        {
            Previous();
        }
        else if (direction == FingerGestures.SwipeDirection.Left)
        {
            Next();
        }
    }
    /// <summary>
    /// This reads mOpenShopData, which stays null until RefreshPanel has run.
    /// </summary>
    public int numberOfCellInTableView(PageTableView pPageTable)
    {
        return mOpenShopData.shopData.goodsDataList.Count;
    }

    public PageTableViewCell configCellAtIndex(PageTableView pPageTable, int pIndex)
    {
        // Each call makes a new cell under the page table from the prefab loaded in Init.
        GameObject cell = NGUITools.AddChild(pPageTable.gameObject, m_shopItemPref);
        ShopItem shopItem = cell.GetComponent<ShopItem>();
        shopItem.Init(mOpenShopData.shopData.goodsDataList[pIndex], (ShopType)(mOpenShopData.shopData.shopId));
        return shopItem.GetComponent<PageTableViewCell>();
    }
    public void finishLoad(PageTableView pPageTable, int pNullCount)
    {
        // Page indices start at 1, so the left button is hidden on the first page.
        if (pPageTable.currentPageIndex <= 1)
        {
            LeftButton.SetActive(false);
        }
        else
        {
            LeftButton.SetActive(true);
        }
        // Rounded-up division by six: with 12 goods the last page is 2, with 13 it is 3.
        if (pPageTable.currentPageIndex >= (mOpenShopData.shopData.goodsDataList.Count + 5) / 6)
        {
            RightButton.SetActive(false);
        }
        else
        {
            RightButton.SetActive(true);
        }
        // PagePoint is given a zero-based page index, hence the minus one.
        mPagePoint.SetPageTip(pPageTable.currentPageIndex - 1, (mOpenShopData.shopData.goodsDataList.Count + 5) / 6);
    }

    /// <summary>
    /// Next and Previous play the page sound even when nextPage or lastPage does not move the page.
    /// </summary>
    public void Next()
    {
        stagePageControll.nextPage();
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.PageTurn);
    }

    public void Previous()
    {
        stagePageControll.lastPage();
        Singleton<SoundManager>.Instance.playerUISound(UISoundType.PageTurn);
    }
#endregion
}
