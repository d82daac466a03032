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

    private int mDockId;
    private List<int> mPickedSlots = new List<int>();

    void OnEnable()
    {
        AddEventHandler(ShopEvent.EnterLuckTavern.ToString(), EnterHandle);
        AddEventHandler(ShopEvent.EnterTreasure.ToString(), EnterHandle);
        AddEventHandler(ShopEvent.LuckTavernBuyTime.ToString(), ShowTimes);
        AddEventHandler(ShopEvent.TreasureBuyTime.ToString(), ShowTimes);
        AddEventHandler(ShopEvent.LuckTavernReward.ToString(), RewardHandle);
        AddEventHandler(ShopEvent.TreasureReward.ToString(), RewardHandle);
    }

    void OnDisable()
    {
        RemoveEventHandler(ShopEvent.EnterLuckTavern.ToString(), EnterHandle);
        RemoveEventHandler(ShopEvent.EnterTreasure.ToString(), EnterHandle);
        RemoveEventHandler(ShopEvent.LuckTavernBuyTime.ToString(), ShowTimes);
        RemoveEventHandler(ShopEvent.TreasureBuyTime.ToString(), ShowTimes);
        RemoveEventHandler(ShopEvent.LuckTavernReward.ToString(), RewardHandle);
        RemoveEventHandler(ShopEvent.TreasureReward.ToString(), RewardHandle);
    }

    protected override void OnOpen(params object[] args)
    {
        mMainObj.SetActive(true);
        mCardObj.SetActive(false);
    }

    public void OnLuckTavernBtn()
    {
        mDockId = 1;
        EnterLuckTavernData.RequestData();
    }

    public void OnTreasuresBtn()
    {
        mDockId = 2;
        EnterTreasuresData.RequestData();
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
            ShopCardInfo info = mDockId == 1 ? EnterLuckTavernData.GetShopCardInfoBySlot(i + 1) : EnterTreasuresData.GetShopCardInfoBySlot(i + 1);
            mCards[i].gameObject.SetActive(info != null);
            if (info != null)
            {
                mCards[i].Reset();
                mCards[i].SetItem(i + 1, info.CardItemData.Value1, info.CardItemData.Value2);
                mCards[i].ClickEvent = OnPickCard;
            }
        }
        ShowTimes();
    }

    void OnPickCard(int pSlot)
    {
        if (GameTimes() <= 0)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("Wharfage_NoTimes"));
            return;
        }
        if (mDockId == 1)
        {
            EnterLuckTavernData.GetCurrent().mGameTimes--;
        }
        else
        {
            EnterTreasuresData.GetCurrent().mGameTimes--;
        }
        mPickedSlots.Add(pSlot);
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
        List<ResourceData> earned = mDockId == 1 ? LuckTavernRewardData.GetCurrent().EarnResourceList : TreasuresRewardData.GetCurrent().EarnResourceList;
        mPickedSlots.Clear();
        ResourceData.updateResourceData(earned);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward, new object[] { RewardDataType.ResourceData, earned });
    }
}
