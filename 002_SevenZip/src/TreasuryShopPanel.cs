/*
 * Runs the treasury entry screen. Opening shows the entry cost from the first elfCost entry and
 * how many of that item are owned. The enter button checks VIP level and item count, offers a
 * diamond substitute when items are short, then requests entry. The entry response event hides the
 * main screen and runs the card show coroutine; its quit callback, hooked in Init, brings the main
 * screen back. Drop data is requested once and reused while cached.
 */
using UnityEngine;

public class TreasuryShopPanel : UIWindow
{
    public TreasuryCardShowGroup mCardShowGroup;
    public TreasuryMayEarnGroup mMayEarnGroup;

    public GameObject mMainObj;

    public ItemIconNormal TakeItem;
    public UILabel TakeCountLabel;
    public ItemIconNormal OwnItem;
    public UILabel OwnCountLabel;

    private TreasuryShopMetadata mMetadata;
    private int mNeedDaimond;

    public override void Init()
    {
        base.Init();

        // Set here so the card show can hand control back when it ends.
        mCardShowGroup.mQuitCardShow = this.OnQuitCardShowHandle;
    }

    void OnEnable()
    {
        AddEventHandler(ShopEvent.EnterElfTreasures.ToString(), EnterElfTreasuresHandle);
        AddEventHandler(ShopEvent.ElfTreasuresMayDrop.ToString(), ViewElfTreasuresMayDropHandle);
    }

    void OnDisable()
    {
        RemoveEventHandler(ShopEvent.EnterElfTreasures.ToString(), EnterElfTreasuresHandle);
        RemoveEventHandler(ShopEvent.ElfTreasuresMayDrop.ToString(), ViewElfTreasuresMayDropHandle);
    }

    protected override void OnOpen(params object[] args)
    {
        mCardShowGroup.gameObject.SetActive(false);
        mMayEarnGroup.gameObject.SetActive(false);
        mMainObj.SetActive(true);

        // The card show sits one depth above the window and the drop list one above that, so the
        // drop list covers both.
        mCardShowGroup.GetComponent<UIPanel>().depth = this.myPanel.depth + 1;
        mMayEarnGroup.GetComponent<UIPanel>().depth = this.myPanel.depth + 2;

        mMetadata = TreasuryShopDataStore.getTreasuryShopMetadata(1);

        if (mMetadata.elfCost.Length > 0)
        {
            // Value1 is used as the item id and Value2 as the count; a null parse leaves the cost
            // widgets unchanged.
            ResourceData resourceData = ResourceData.FromString(mMetadata.elfCost[0]);
            if (resourceData != null)
            {
                TakeItem.InitItemIcon(resourceData.Value1);
                TakeCountLabel.text = "x" + resourceData.Value2.ToString();
                OwnItem.InitItemIcon(resourceData.Value1, true);
                OwnCountLabel.text = "x" + BagData.GetItemCount(resourceData.Value1).ToString();
            }
        }
    }

    public void OnEnterTreasuryShopBtn()
    {
        // Entry needs a VIP level strictly above vipEnter; a level equal to it is refused.
        if (PlayerDetailData.getCurrent().vipLevel <= mMetadata.vipEnter)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { string.Format("Need VIP{0} Enter!", mMetadata.vipEnter) });
            return;
        }

        if (mMetadata.elfCost.Length > 0)
        {
            ResourceData resourceData = ResourceData.FromString(mMetadata.elfCost[0]);
            if (resourceData != null)
            {
                int current = BagData.GetItemCount(resourceData.Value1);

                if (current < resourceData.Value2)
                {
                    string name = Localization.Get(ItemDataStore.getItemData(resourceData.Value1).itemNameID.ToString());
                    int lackCount = resourceData.Value2 - current;
                    // Each missing item costs elfBuyPrice diamonds. Needing 5 with 2 owned at
                    // price 20 gives a shortfall of 3 and 60 diamonds, which is stored for
                    // OnBuyItemHandle.
                    mNeedDaimond = lackCount * mMetadata.elfBuyPrice;

                    string lackTip = string.Format("Lack {0} {1},Take {2} Diamonds Replace?",
                        lackCount.ToString(),
                        name,
                        mNeedDaimond);

                    DlgYesNoUIData m_BuyItemData = new DlgYesNoUIData(OnBuyItemHandle, Localization.Get("Sys_TipTitle"), lackTip, DlgYesNoType.YesNo, string.Empty, string.Empty);
                    Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, new object[] { m_BuyItemData });
                    return;
                }
            }
        }

        // Reached when there is no cost entry, the entry cannot be parsed, or enough items are
        // held.
        EnterElfTreasuresData.RequesData();
    }

    void OnBuyItemHandle(int rResult)
    {
        if (rResult == 1)
        {
            // Entry is requested only when diamonds cover the stored shortfall; otherwise the VIP
            // window opens with argument 1.
            if (mNeedDaimond <= PlayerDetailData.getCurrent().diamond)
            {
                EnterElfTreasuresData.RequesData();
            }
            else
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, new object[] { 1 });
            }
        }
    }

    public void OnRuleBtn()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RulePanel, new object[] { RuleType.CompeteRule });
    }

    public void OnMayEarnItemsBtn()
    {
        // Requests drop data only when none is cached; the ElfTreasuresMayDrop event then shows
        // it.
        if (ElfTreasuresMayDorpData.GetCurrent() == null)
        {
            ElfTreasuresMayDorpData.RequesData();
        }
        else
        {
            ViewElfTreasuresMayDropHandle();
        }
    }

    /// <summary>
    /// Hides the main screen and runs the card show as a coroutine on this panel.
    /// </summary>
    void EnterElfTreasuresHandle( params object[] args )
    {
        mMainObj.SetActive(false);
        StartCoroutine(mCardShowGroup.StartShow());
    }

    void ViewElfTreasuresMayDropHandle( params object[] args)
    {
        mMayEarnGroup.ShowResultGroup(ElfTreasuresMayDorpData.GetCurrent().mMayDropList);
    }

    private void OnQuitCardShowHandle( params object[] args )
    {
        mMainObj.SetActive(true);
        mCardShowGroup.gameObject.SetActive(false);
    }
}
