/*
 * Runs the dock visit as a chain of requests and replies. The two dock buttons set mDockId, and
 * EnterDock checks the VIP level and the entry token, offering to pay diamonds when tokens are
 * short. RequestEnter then sends that dock's request. The replies come back as ShopEvent events,
 * handled while the panel is enabled: EnterHandle deals the cards, ShowTimes updates the plays
 * label, and RewardHandle pays out. Each step picks the tavern or treasure data class from
 * mDockId, so it must still hold the dock that was entered when the replies arrive.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Ship merchant screen: the lucky tavern (dock 1) and the treasure bowl (dock 2). Entering a dock
/// deals its cards by slot; each pick takes one of the plays left and turns that card away; more
/// plays are bought with diamonds; the picked slots are claimed as the reward.
/// </summary>
public class WharfageShopPanel : UIWindow
{
    public GameObject mMainObj;
    public GameObject mCardObj;

    public WharfageCardItem[] mCards;
    public UILabel TimesLabel;

    /// <summary>
    /// Each branch compares this with 1, so 1 means the tavern and any other value takes the
    /// treasure path.
    /// </summary>
    private int mDockId;
    /// <summary>
    /// Stored by EnterDock so the yes/no callback can compare the price with the player's diamonds.
    /// </summary>
    private int mNeedDaimond;
    /// <summary>
    /// One-based slots picked since the last entry; they are sent with the reward request and
    /// cleared on entry and on the reward reply.
    /// </summary>
    private List<int> mPickedSlots = new List<int>();

    void OnEnable()
    {
        // Both docks share one handler per event kind; which data the handler reads depends on
        // mDockId, not on the event that fired.
        AddEventHandler(ShopEvent.EnterLuckTavern.ToString(), EnterHandle);
        AddEventHandler(ShopEvent.EnterTreasure.ToString(), EnterHandle);
        AddEventHandler(ShopEvent.LuckTavernBuyTime.ToString(), ShowTimes);
        AddEventHandler(ShopEvent.TreasureBuyTime.ToString(), ShowTimes);
        AddEventHandler(ShopEvent.LuckTavernReward.ToString(), RewardHandle);
        AddEventHandler(ShopEvent.TreasureReward.ToString(), RewardHandle);
    }

    void OnDisable()
    {
        // These mirror the additions in OnEnable, so a disabled panel stops reacting to shop
        // replies.
        RemoveEventHandler(ShopEvent.EnterLuckTavern.ToString(), EnterHandle);
        RemoveEventHandler(ShopEvent.EnterTreasure.ToString(), EnterHandle);
        RemoveEventHandler(ShopEvent.LuckTavernBuyTime.ToString(), ShowTimes);
        RemoveEventHandler(ShopEvent.TreasureBuyTime.ToString(), ShowTimes);
        RemoveEventHandler(ShopEvent.LuckTavernReward.ToString(), RewardHandle);
        RemoveEventHandler(ShopEvent.TreasureReward.ToString(), RewardHandle);
    }

    protected override void OnOpen(params object[] args)
    {
        // Every open starts on the dock choice rather than on the cards of a previous visit.
        mMainObj.SetActive(true);
        mCardObj.SetActive(false);
    }

    public void OnLuckTavernBtn()
    {
        EnterDock(1);
    }

    public void OnTreasuresBtn()
    {
        EnterDock(2);
    }

    /// <summary>
    /// Enters as the treasury does with its row: above the dock's VIP level, for its token, or for
    /// gems when the tokens are lacking.
    /// </summary>
    void EnterDock(int pDockId)
    {
        mDockId = pDockId;
        DockMetadata metadata = DockDataStore.getDataByID(mDockId);
        if (PlayerDetailData.getCurrent().vipLevel <= metadata.vipEnter)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[] { string.Format("Need VIP{0} Enter!", metadata.vipEnter) });
            return;
        }

        // Only the first dockCost entry is checked: Value1 is the item id and Value2 the count
        // needed. For example, needing 5 while holding 3 gives lackCount 2, and with dockBuy 20
        // the price is 40 diamonds.
        ResourceData cost = ResourceData.FromString(metadata.dockCost[0]);
        int lackCount = cost.Value2 - BagData.GetItemCount(cost.Value1);
        if (lackCount > 0)
        {
            mNeedDaimond = lackCount * metadata.dockBuy;
            string lackTip = string.Format("Lack {0} {1},Take {2} Diamonds Replace?", lackCount,
                Localization.Get(ItemDataStore.getItemData(cost.Value1).itemNameID.ToString()), mNeedDaimond);
            DlgYesNoUIData buyItemData = new DlgYesNoUIData(OnBuyItemHandle, Localization.Get("Sys_TipTitle"), lackTip, DlgYesNoType.YesNo, string.Empty, string.Empty);
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, new object[] { buyItemData });
            return;
        }
        RequestEnter();
    }

    void OnBuyItemHandle(int rResult)
    {
        // Only a result of 1 goes ahead; any other result drops the entry.
        if (rResult == 1)
        {
            // Too few diamonds open the VIP window instead of the request.
            if (mNeedDaimond <= PlayerDetailData.getCurrent().diamond)
            {
                RequestEnter();
            }
            else
            {
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, new object[] { 1 });
            }
        }
    }

    void RequestEnter()
    {
        if (mDockId == 1)
        {
            EnterLuckTavernData.RequestData();
        }
        else
        {
            EnterTreasuresData.RequestData();
        }
    }

    public void OnBuyTimeBtn()
    {
        if (mDockId == 1)
        {
            LuckTavernBuyTimeData.RequestData();
        }
        else
        {
            TreasuresBuyTimeData.RequestData();
        }
    }

    public void OnRewardBtn()
    {
        if (mDockId == 1)
        {
            LuckTavernRewardData.RequestData(mPickedSlots);
        }
        else
        {
            TreasuresRewardData.RequestData(mPickedSlots);
        }
    }

    public void OnQuitBtn()
    {
        mMainObj.SetActive(true);
        mCardObj.SetActive(false);
    }

    void EnterHandle(params object[] args)
    {
        mMainObj.SetActive(false);
        mCardObj.SetActive(true);
        mPickedSlots.Clear();

        // Card i shows slot i + 1; slot 0 is the all-pass reward and is not dealt.
        for (int i = 0; i < mCards.Length; i++)
        {
            // Slots that the enter data has no card for hide their card object, so the grid shows
            // only the cards that were dealt.
            ShopCardInfo info = mDockId == 1 ? EnterLuckTavernData.GetShopCardInfoBySlot(i + 1) : EnterTreasuresData.GetShopCardInfoBySlot(i + 1);
            mCards[i].gameObject.SetActive(info != null);
            if (info != null)
            {
                mCards[i].Reset();
                mCards[i].SetItem(i + 1, info.CardItemData.Value1, info.CardItemData.Value2);
                // The handler is set again on every entry, after Reset, so each dealt card reports
                // its own slot number.
                mCards[i].ClickEvent = OnPickCard;
            }
        }
        ShowTimes();
    }

    void OnPickCard(int pSlot)
    {
        // The count lives on the current enter data object; at zero or below the tip shows and the
        // pick is not recorded.
        if (GameTimes() <= 0)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("Wharfage_NoTimes"));
            return;
        }
        if (mDockId == 1)
        {
            // The count is lowered locally, so the label and the next check see it before any
            // server reply.
            EnterLuckTavernData.GetCurrent().mGameTimes--;
        }
        else
        {
            EnterTreasuresData.GetCurrent().mGameTimes--;
        }
        mPickedSlots.Add(pSlot);
        // The card index is pSlot - 1 because EnterHandle gave card i the slot i + 1.
        mCards[pSlot - 1].bSelected = true;
        mCards[pSlot - 1].PlaySuccess();
        ShowTimes();
    }

    int GameTimes()
    {
        return mDockId == 1 ? EnterLuckTavernData.GetCurrent().mGameTimes : EnterTreasuresData.GetCurrent().mGameTimes;
    }

    void ShowTimes(params object[] args)
    {
        TimesLabel.text = string.Format(Localization.Get("Wharfage_Times"), GameTimes());
    }

    void RewardHandle(params object[] args)
    {
        // The earned list is applied to the player's resources before the dialog shows that same
        // list.
        List<ResourceData> earned = mDockId == 1 ? LuckTavernRewardData.GetCurrent().EarnResourceList : TreasuresRewardData.GetCurrent().EarnResourceList;
        mPickedSlots.Clear();
        ResourceData.updateResourceData(earned);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward, new object[] { RewardDataType.ResourceData, earned });
    }
}
