/*
 * Runs the random shop window as a paged grid of goods. Opening only sends a shop request. Each
 * shop, buy or reset response event then calls RefreshPanel, which reloads OpenShopData, starts a
 * one-second countdown to the next refresh, rebuilds the pages and may offer a quick sell. The
 * page table pulls its cell count and cells back through the PageTableViewDelegate methods, which
 * read the same mOpenShopData, so it can reload only after a response has arrived. Refresh and
 * buy-all go through yes/no dialogs whose callbacks send the requests.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class NormalShopPanel : UIWindow , PageTableViewDelegate
{
    public UILabel TipLabel;
    public UILabel NextRefreshTime;
    private GameObject m_shopItemPref;

    public UIPanel mScrollPanel;

    private List<ShopItem> m_instanceList;
    private OpenShopData mOpenShopData;

    private DateTime mRefreshTime;
    private DateTime mNowTime;
    private DateTime mSoldOutRefreshTime;

    public PagePoint mPagePoint;
    public PageTableView stagePageControll;
    public GameObject LeftButton;
    public GameObject RightButton;
    public List<BagItemData> listForSell;

    public override void Init()
    {

        // The prefab is loaded once here and instantiated for each cell in configCellAtIndex.
        m_shopItemPref = (GameObject)Resources.Load("UIs/SHop/SHopItem");
        m_instanceList = new List<ShopItem>();

        stagePageControll.setDelegate(this, 1 * 630f, 3, 1, 480f, 2);

    }

    protected  override void OnOpen(params object[] args)
    {
        // Nothing is drawn yet; RefreshPanel runs when the response event arrives.
        OpenShopData.requestOpenShop(ShopType.RandomShop);
    }

    private void RefreshPanel(params object[] args)
    {
        // Closes the wait dialog opened by whichever request led to this response.
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);

        mScrollPanel.depth = this.myPanel.depth + 1;

        mOpenShopData = DataManager.Instance.getData<OpenShopData>();

        // Server times are millisecond stamps, so they are divided by 1000 before conversion.
        // CheckRefreshShop advances thisTime by the same 1000 units each second.
        mNowTime = Tools.GetTime((long)(mOpenShopData.shopData.thisTime / 1000));
        mRefreshTime = Tools.GetTime((long)(mOpenShopData.shopData.nextTime / 1000));
        InvokeRepeating("CheckRefreshShop", 0f, 1f);

        //check we can refresh shop at today or tomorrow and the hour
        string hourString = string.Format("{0:D2}", mRefreshTime.Hour) + ":00";
        // The label shows only the zero-padded hour, so a refresh at 9:xx reads "09:00". It says
        // tomorrow when the refresh date is later than the local clock's date.
        if (mRefreshTime.Date > DateTime.Now.Date)
        {
            NextRefreshTime.text = string.Format(Localization.Get("NextRefreshTomorrowTime"), hourString);
        }
        else
        {
            NextRefreshTime.text = string.Format(Localization.Get("NextRefreshTodayTime"), hourString);
        }

        // Stays true only when every good is bought; an empty list also leaves it true.
        bool IsAllBuy = true;
        foreach (GoodsData g in mOpenShopData.shopData.goodsDataList)
        {
            IsAllBuy &= (g.isBuy == 1);
        }

        // Remembering mRefreshTime limits a sold-out shop to one request per refresh time. Without
        // it, the response would call RefreshPanel again and resend the request in a loop.
        if (IsAllBuy && mRefreshTime != mSoldOutRefreshTime)
        {
            // once per refresh period
            mSoldOutRefreshTime = mRefreshTime;
            OpenShopData.requestOpenShop(ShopType.RandomShop);
        }

        OnIconButton();
        stagePageControll.reloadData();

        // The quick-sell dialog opens only when the sale total is positive. Its goods are kept in
        // listForSell for sureSell.
        DlgQuickSellConfig config = DlgQuickSellConfig.configWithBagData();
        listForSell = config.goods;
        if (config.totalPrice > 0)
        {
            DlgQuickSell dgl = (DlgQuickSell)Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgQuickSell, new object[] { config });
            dgl.sureEvent += sureSell;
        }

    }

    /// <summary>
    /// Sends the goods captured at the last refresh, then clears the field; only the next
    /// RefreshPanel sets a new list.
    /// </summary>
    void sureSell()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait, new object[] { });
        BagData.requestSellMultipleItems(listForSell);
        listForSell = null;
    }

    /// <summary>
    /// Runs every second from RefreshPanel. Once the local copy of the server clock passes the
    /// refresh time, it requests a new shop and stops itself; otherwise it moves the clock one
    /// second on. Example: with a 5-second gap, the sixth call finds equal times and still
    /// advances, so the seventh call sends the request.
    /// </summary>
    public void CheckRefreshShop()
    {
        if (mNowTime.Ticks > mRefreshTime.Ticks)
        {
            OpenShopData.requestOpenShop(ShopType.RandomShop);
            CancelInvoke("CheckRefreshShop");
        }
        else
        {
            mOpenShopData.shopData.thisTime += 1000;
            mNowTime = Tools.GetTime((long)(mOpenShopData.shopData.thisTime / 1000));
        }
    }

    public void OnRefreshButton()
    {
        //refresh dialog for tips

        string tip = string.Format(Localization.Get("ShopRefreshTips"),ShopDataStore.getShopMetaData(1).refreshMoneyNumber);
        // The cost in the tip comes from shop metadata 1; only a confirm in OnDlgResponse sends
        // the reset.
        DlgYesNoUIData refreshDlg = new DlgYesNoUIData(OnDlgResponse, string.Empty, tip, DlgYesNoType.YesNo, string.Empty, string.Empty);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, new object[] { refreshDlg });
    }

    public void OnBayAllButton()
    {
        //buy all dialog for tips

        mCountCoin = CalculateNeedCoins();
        // Both totals are kept in fields because OnBuyAllDlgResponse checks them against the
        // balances after the dialog closes.
        mCountDiamond = CalculateNeedDiamonds();

        string tip = string.Empty;
        // With no coins needed, the diamond total fills the first slot. With both needed, for
        // example 300 coins and 50 diamonds, the first slot gets 300, the coin name, "+", 50 and
        // the diamond name, and the second slot stays empty. When both totals are zero, the first
        // branch shows a zero diamond amount.
        if (mCountCoin == 0)
        { 
            tip = string.Format(Localization.Get("ShopBuyAllTips"), string.Empty, mCountDiamond + Localization.Get("Diamond"));
        }
        else if (mCountDiamond == 0)
        {
            tip = string.Format(Localization.Get("ShopBuyAllTips"), mCountCoin + Localization.Get("Coin"), string.Empty);
        }
        else
        {
            tip = string.Format(Localization.Get("ShopBuyAllTips"), mCountCoin + Localization.Get("Coin") + "+" + mCountDiamond + Localization.Get("Diamond"), string.Empty);
        }
       

        DlgYesNoUIData m_BuyAllData = new DlgYesNoUIData(OnBuyAllDlgResponse, string.Empty, tip, DlgYesNoType.YesNo, string.Empty, string.Empty);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, new object[] { m_BuyAllData });
    }

    /// <summary>
    /// A result of 1 confirms; the reset goes out for shop 1, and its response reaches
    /// RefreshPanel.
    /// </summary>
    public void OnDlgResponse(int result)
    {
        if (result == 1)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait, new object[] { });
            ResetShopData.requestOpenShop(1);
        }
    }

    public void OnBuyAllDlgResponse(int result)
    {
        // EnoughMoney runs only after a confirm because it opens a shortage dialog as a side
        // effect.
        if (result == 1 && EnoughMoney())
        {
            List<int> GoodsIds = new List<int>();
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait, new object[] { });
            // Collects every unbought good into one request for shop 1.
            foreach (GoodsData g in mOpenShopData.shopData.goodsDataList)
            {
                if (g.isBuy != 1)
                {
                    GoodsIds.Add(g.goodId);
                }
            }
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait, new object[] { });
            BuyMultiItemsData.requestBuyMultiItems(1, GoodsIds);

        }

    }
    int mCountCoin;
    int mCountDiamond;

    /// <summary>
    /// Compares the totals from OnBayAllButton with the balances. A coin shortage opens only the
    /// coin dialog, so at most one dialog shows per attempt, and a zero total never opens one.
    /// </summary>
    private bool EnoughMoney()
    {
        PlayerDetailData playerData = DataManager.Instance.getData<PlayerDetailData>();
        bool EnoughMoney = playerData.gold >= mCountCoin;
        bool EnoughDiamond = playerData.diamond >= mCountDiamond;

        if (!EnoughMoney && mCountCoin!=0)
        {
            DlgYesNoUIData mEnoughBuyAllData = new DlgYesNoUIData(OnNotEnoughCoinDlg, Localization.Get("NotEnoughMoney"),
                Localization.Get("NotEnoughCoinTips"), DlgYesNoType.YesNo, string.Empty, string.Empty);
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, new object[] { mEnoughBuyAllData });
        }
        else if (!EnoughDiamond && mCountDiamond!=0)
        {
            DlgYesNoUIData mEnoughBuyAllData = new DlgYesNoUIData(OnNotEnoughDiamondDlg, Localization.Get("NotEnoughDiamond"),
                Localization.Get("NotEnoughDiamondTips"), DlgYesNoType.YesNo, string.Empty, string.Empty);
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, new object[] { mEnoughBuyAllData });
        }

        return (EnoughMoney && EnoughDiamond);
    }

    void OnNotEnoughDiamondDlg(int result)
    {
        if (result == 1)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, new object[] { 1 });
        }
    }

    void OnNotEnoughCoinDlg(int result)
    {
        if (result == 1)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyCoinPanel, new object[] { 1 });
        }
    }

    /// <summary>
    /// Stops the countdown so it does not keep sending refresh requests while the window is closed.
    /// </summary>
    protected override void OnClose()
    {
        ClearInstanceList();
        CancelInvoke("CheckRefreshShop");

    }

    public void OnCloseButton()
    {
        CloseWindow();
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

    /// <summary>
    /// Random.Range with ints excludes the upper bound, so the index always falls inside the array;
    /// the array needs at least one id.
    /// </summary>
    private void ShowTip()
    {
        int[] ids = ShopDataStore.getShopMetaData( 1).dialogueID;

        int index = UnityEngine.Random.Range(0, ids.Length);

        int dialogueID = ids[index];

        TipLabel.text = Localization.Get(ConversionDataStore.getDataByID(dialogueID).contentID.ToString());
    }

    /// <summary>
    /// Destroys each tracked ShopItem object, then empties the list.
    /// </summary>
    private void ClearInstanceList()
    {
        foreach (ShopItem item in m_instanceList)
        {
            UnityEngine.Object.Destroy(item.gameObject); 
        }
        m_instanceList.Clear();
    }

    /// <summary>
    /// Sums only unbought goods whose first currency is type 3, the type BuyItemPanel compares with
    /// gold; any later currency entries of a good are ignored.
    /// </summary>
    private int CalculateNeedCoins()
    {
        int count = 0;
        foreach (GoodsData g in mOpenShopData.shopData.goodsDataList)
        {
            GoodsMetadata metadata = GoodsDataStore.getDataByGoodsID(g.goodId);
            if (metadata.moneyType[0] == 3 && g.isBuy != 1)
            {
                count += metadata.moneyNumber[0];
            }
        }
        return count;
    }

    /// <summary>
    /// Same sum for type 4, the type compared with diamonds.
    /// </summary>
    private int CalculateNeedDiamonds()
    {
        int count = 0;
        foreach (GoodsData g in mOpenShopData.shopData.goodsDataList)
        {
            GoodsMetadata metadata = GoodsDataStore.getDataByGoodsID(g.goodId);
            if (metadata.moneyType[0] == 4 && g.isBuy != 1)
            {
                count += metadata.moneyNumber[0];
            }
        }
        return count;
    }


    /// <summary>
    /// All three shop responses rebuild the panel; OnDisable removes the same handlers, so a
    /// disabled panel ignores them.
    /// </summary>
    void OnEnable()
    {
        FingerGestures.OnSwipe += OnSwipeEvent;

        AddEventHandler(ShopEvent.ShopDataRespose.ToString(), RefreshPanel);
		AddEventHandler(ShopEvent.BuyItemResponse.ToString(), RefreshPanel);
        AddEventHandler(ShopEvent.ResetItemResponse.ToString(), RefreshPanel);

    }

    void OnDisable()
    {
        FingerGestures.OnSwipe -= OnSwipeEvent;

        RemoveEventHandler(ShopEvent.ShopDataRespose.ToString(), RefreshPanel);
		RemoveEventHandler(ShopEvent.BuyItemResponse.ToString(), RefreshPanel);
		RemoveEventHandler(ShopEvent.ResetItemResponse.ToString(), RefreshPanel);

    }

    /// <summary>
    /// A right swipe goes back a page and a left swipe goes forward.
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

    public int numberOfCellInTableView(PageTableView pPageTable)
    {
        return mOpenShopData.shopData.goodsDataList.Count;
    }

    /// <summary>
    /// Creates a fresh ShopItem under the table for each requested index and passes the response's
    /// shop id as its ShopType.
    /// </summary>
    public PageTableViewCell configCellAtIndex(PageTableView pPageTable, int pIndex)
    {
        GameObject item = NGUITools.AddChild(pPageTable.gameObject, m_shopItemPref);
        ShopItem shopItem = item.GetComponent<ShopItem>();
        shopItem.Init(mOpenShopData.shopData.goodsDataList[pIndex], (ShopType)mOpenShopData.shopData.shopId);
        return shopItem.GetComponent<PageTableViewCell>();
    }

    /// <summary>
    /// The left arrow hides on page 1 and the right arrow on the last page. The page dots take a
    /// zero-based index, so page 1 becomes 0.
    /// </summary>
    public void finishLoad(PageTableView pPageTable, int pNullCount)
    {
        if (pPageTable.currentPageIndex <= 1)
        {
            LeftButton.SetActive(false);
        }
        else
        {
            LeftButton.SetActive(true);
        }

        // Page indices start at 1; the last page is the table's page count, so 7 goods give 2.
        if (pPageTable.currentPageIndex >= pPageTable.totalPage)
        {
            RightButton.SetActive(false);
        }
        else
        {
            RightButton.SetActive(true);
        }
        mPagePoint.SetPageTip(pPageTable.currentPageIndex - 1, pPageTable.totalPage);
    }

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

}
