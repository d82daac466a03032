/*
 * Two activity panels share one layout: a row of top gift icons built from the activity's content
 * list, and a detail item that shows the selected gift's rewards and state. Picking a top icon
 * plays a position tween forward, swaps the detail data when it finishes, then plays the tween
 * back. UIRechargeLimitPanel shows the first gift, a recharge total, a currency label and a
 * countdown that refreshes the panel once when it reaches zero. UISevenDaysPanel instead chooses
 * its starting gift from the gift states. Both map each gift's nGiftState to the detail buttons,
 * to the top icon's point marker (state 1) and to its open look (state 2).
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 限时送礼活动面板
/// </summary>
public class UIRechargeLimitPanel : UIActivitiesRefreshPanel
{
    public UILabel mLeftTimeText;
    public UILabel mActivityDesc;
    public UILabel mConsumeText;
    public UILabel MonetaryType;
    public TweenPosition tTweenPosition;
    public UISprite Advitise1;

    private int mGiftId;
    private int mLeftTime;
    /// <summary>
    /// Set the first time the countdown shows zero, so Update triggers only one RefreshPanel. No
    /// code here clears it.
    /// </summary>
    private bool bTimeOver = false;
    /// <summary>
    /// Activity data fetched in RefreshPanel; Update does nothing while it is null.
    /// </summary>
    private RechargeLimitRewardData pData;

    public UIGrid mTopGrid;
    public RechargeActivitiesItem mActivitiesItem;
    /// <summary>
    /// Top icons keyed by gift id. The key check in InitPanel stops a repeated InitPanel from
    /// adding duplicates.
    /// </summary>
    private Dictionary<int, ActivitiesTopGiftItem> mTopItemList= new Dictionary<int, ActivitiesTopGiftItem>();
    public override void InitPanel(int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd)
    {
        base.InitPanel(pActivityID, pParentPanelDepth, pParentWnd);
        RechargeActivitiesMetadata tMetadata = RechargeActivitiesDataStore.getDataByID(pActivityID);
        for (int i = 0; i < tMetadata.activitiesContent.Length; i++)
        {
            RechargeActivitiesItemMetadata tItemData = RechargeActivitiesItemDataStore.getDataByID(tMetadata.activitiesContent[i]);
            if (!mTopItemList.ContainsKey(tItemData.giftId))
            {
                GameObject tTopObj = NGUITools.AddChild(mTopGrid.gameObject, GetTopItemGiftPref());
                ActivitiesTopGiftItem tTopItem = tTopObj.GetComponent<ActivitiesTopGiftItem>();
                mTopItemList.Add(tItemData.giftId, tTopItem);
                tTopItem.EventWithGiftID = OnTopSelect;
                tTopItem.InitItem(RechargeActivitiesType.RechargeLimit, tItemData);
            }
        }
        mTopGrid.Reposition();
        Advitise1.MakePixelPerfect();
        RefreshPanel();
    }

    public override void RefreshPanel()
    {
        pData = ActivitiesInfoData.GetActiviesData(mActivityID) as RechargeLimitRewardData;
        if (pData != null)
        {
            // Each refresh reselects the first gift in the list, dropping any earlier top-icon
            // choice. An empty list leaves the detail untouched.
            if (pData.mGiftList.Count > 0)
            {
                //默认初始赠送项目
                mGiftId = pData.mGiftList[0].nGiftId;
                RefreshItemData();
            }
            // In Dollar mode the total is prefixed with the localized Dollor text and MonetaryType
            // is hidden below, so the unit appears once. In RMB mode, MonetaryType shows the unit
            // instead.
            mConsumeText.text = (GameCore.singleTon().mCurrencyType == CurrencyType.Dollar ? Localization.Get("Dollor") + " " : "") + pData.nCycleRecharge.ToString();
            RefreshTopIconState();
        }
        // Called directly so the countdown text is current at once. If nLeftTime is already 0,
        // Update sets bTimeOver and calls RefreshPanel again. That inner Update sees bTimeOver set
        // and stops, so the recursion goes only one level deep.
        Update();
        if (GameCore.singleTon().mCurrencyType == CurrencyType.RMB)
        {
            MonetaryType.text = Localization.Get("MoneyText");
        }
        else if (GameCore.singleTon().mCurrencyType == CurrencyType.Dollar)
        {
            MonetaryType.text = Localization.Get("Dollor");
        }
        // Currencies other than RMB and Dollar leave the MonetaryType text unchanged but visible.
        MonetaryType.gameObject.SetActive(GameCore.singleTon().mCurrencyType != CurrencyType.Dollar);
    }

    private void OnTopSelect(int pGiftId)
    {
        mGiftId = pGiftId;
        // Clearing first stops callbacks from earlier clicks from piling up. RefreshItemData then
        // runs when the forward tween ends.
        tTweenPosition.onFinished.Clear();
        tTweenPosition.onFinished.Add(new EventDelegate(RefreshItemData));
        tTweenPosition.PlayForward();
        // After the tween's duration, PlayBackAnimation clears the callback and plays in reverse,
        // so the reverse run does not refresh again.
        Invoke("PlayBackAnimation", tTweenPosition.duration);
    }

    /// <summary>
    /// 刷新选中Item数据
    /// </summary>
    private void RefreshItemData()
    {
        // Rebuilds the detail from metadata, then applies the server state of the selected gift
        // and updates every top icon's marker and selection.
        RechargeActivitiesItemMetadata tMetadata = RechargeActivitiesItemDataStore.getDataByID(mGiftId);
        mActivitiesItem.InitItem(GetModelGiftPref(), tMetadata);
        foreach (ActivityGiftData tGiftData in pData.mGiftList)
        {
            if (tGiftData.nGiftId == mGiftId)
            {
                // A state of 0 is passed as GiftState 5; any other value is cast unchanged.
                GiftState tGiftState = (GiftState)(tGiftData.nGiftState == 0 ? 5 : tGiftData.nGiftState);
                mActivitiesItem.SetButtonState(tGiftState, true);
            }
            if (mTopItemList.ContainsKey(tGiftData.nGiftId))
            {
                mTopItemList[tGiftData.nGiftId].ShowPoint(tGiftData.nGiftState == 1);
            }
        }
        foreach (int tGiftId in mTopItemList.Keys)
        {
            mTopItemList[tGiftId].SetSelected(tGiftId == mGiftId);
        }
    }

    private void PlayBackAnimation()
    {
        tTweenPosition.onFinished.Clear();
        tTweenPosition.PlayReverse();
    }

    /// <summary>
    /// 刷新顶部Icon状态
    /// </summary>
    public void RefreshTopIconState()
    {
        foreach (ActivityGiftData tGiftData in pData.mGiftList)
        {
            if (mTopItemList.ContainsKey(tGiftData.nGiftId))
            {
                mTopItemList[tGiftData.nGiftId].SetOpen(tGiftData.nGiftState == 2);
            }
        }
    }

    private void Update()
    {
        if (pData == null)
        {
            return;
        }
        // Example: 3725 seconds give 1, 2 and 5, shown as 01:02:05. Hours do not wrap, so 90000
        // shows 25:00:00.
        int tHour = pData.nLeftTime / 3600;
        int tMin = (pData.nLeftTime % 3600) / 60;
        int tSec = pData.nLeftTime % 60;
        if (pData.nLeftTime > 0)
        {
            mLeftTimeText.text = Tools.AddTimeZone(string.Format("{0:00}:{1:00}:{2:00}", tHour, tMin, tSec));
        }
        else
        {
            mLeftTimeText.text = Tools.AddTimeZone("00:00:00");
            if (!bTimeOver)
            {
                bTimeOver = true;
                RefreshPanel();
            }
        }
    }

    /// <summary>
    /// Only refreshes the panel; bTimeOver is not reset here.
    /// </summary>
    private void ActivityTimeIsOver()
    {
        RefreshPanel();
    }
}

/// <summary>
/// Same top-row and detail layout as UIRechargeLimitPanel, without the countdown or currency
/// labels, and with its own rule for which gift is shown first.
/// </summary>
public class UISevenDaysPanel : UIActivitiesRefreshPanel
{
    public UIGrid mTopGrid;
    public TweenPosition tTweenPosition;
    public RechargeActivitiesItem mActivitiesItem;
    public UISprite Advitise1;
    public UISprite Advitise2; 
    private int mGiftId;

    private Dictionary<int, ActivitiesTopGiftItem> mTopItemList= new Dictionary<int, ActivitiesTopGiftItem>();
    private WeeklyRewardData pData;
    public override void InitPanel(int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd)
    {
        base.InitPanel(pActivityID, pParentPanelDepth, pParentWnd);

        RechargeActivitiesMetadata tMetadata = RechargeActivitiesDataStore.getDataByID(pActivityID);
        for (int i = 0; i < tMetadata.activitiesContent.Length; i++)
        {
            RechargeActivitiesItemMetadata tItemData =
                    RechargeActivitiesItemDataStore.getDataByID(tMetadata.activitiesContent[i]);
            if (!mTopItemList.ContainsKey(tItemData.giftId))
            {
                GameObject tTopObj = NGUITools.AddChild(mTopGrid.gameObject,GetTopItemGiftPref());
                ActivitiesTopGiftItem tTopItem = tTopObj.GetComponent<ActivitiesTopGiftItem>();
                mTopItemList.Add(tItemData.giftId, tTopItem);
                tTopItem.InitItem(RechargeActivitiesType.Weekly, tItemData);
                tTopItem.EventWithGiftID = OnTopSelect;
            }
        }
        mTopGrid.Reposition();
        Advitise1.MakePixelPerfect();
        Advitise2.MakePixelPerfect();
        RefreshPanel();
    }

    public override void RefreshPanel()
    {
        pData = ActivitiesInfoData.GetActiviesData(mActivityID) as WeeklyRewardData;
        // Selection rule: a state-2 gift is skipped unless it is the last one, and the first gift
        // in state 1 or 0 is chosen. Example: states 2,2,1,0 select the third gift, and 2,2,2
        // select the last. A gift in any other state is passed over, and if none qualifies,
        // mGiftId keeps its earlier value.
        for (int i = 0; i < pData.mGiftList.Count; i++)
        {
            ActivityGiftData tGift = pData.mGiftList[i];
            if (tGift.nGiftState == 2)
            {
                if (i == pData.mGiftList.Count - 1)
                {
                    mGiftId = tGift.nGiftId;
                    break;
                }
                continue;
            }
            if (tGift.nGiftState == 1)
            {
                mGiftId = tGift.nGiftId;
                break;
            }
            if (tGift.nGiftState == 0)
            {
                mGiftId = tGift.nGiftId;
                break;
            }
        }
        RefreshItemData();
        RefreshTopIconState();
    }

    private void OnTopSelect(int pGiftId)
    {
        mGiftId = pGiftId;
        // Same tween-then-swap order as UIRechargeLimitPanel: the detail changes when the forward
        // tween finishes, and the reverse tween runs without a callback.
        tTweenPosition.onFinished.Clear();
        tTweenPosition.onFinished.Add(new EventDelegate(RefreshItemData));
        tTweenPosition.PlayForward();
        Invoke("PlayBackAnimation", tTweenPosition.duration);
    }

    /// <summary>
    /// 刷新选中Item数据
    /// </summary>
    private void RefreshItemData()
    {
        RechargeActivitiesItemMetadata tMetadata = RechargeActivitiesItemDataStore.getDataByID(mGiftId);
        mActivitiesItem.InitItem(GetModelGiftPref(), tMetadata);
        foreach (ActivityGiftData tGiftData in pData.mGiftList)
        {
            if (tGiftData.nGiftId == mGiftId)
            {
                // Cast without remapping, unlike the 0-to-5 mapping in UIRechargeLimitPanel.
                mActivitiesItem.SetButtonState((GiftState)tGiftData.nGiftState, true);
            }
            if (mTopItemList.ContainsKey(tGiftData.nGiftId))
            {
                mTopItemList[tGiftData.nGiftId].ShowPoint(tGiftData.nGiftState == 1);
            }
        }
        foreach (int tGiftId in mTopItemList.Keys)
        {
            mTopItemList[tGiftId].SetSelected(tGiftId == mGiftId);
        }
    }

    private void PlayBackAnimation()
    {
        tTweenPosition.onFinished.Clear();
        tTweenPosition.PlayReverse();
    }

    /// <summary>
    /// 刷新顶部Icon状态
    /// </summary>
    public void RefreshTopIconState()
    {
        // Only gifts in state 2 get the open look; every other state clears it.
        foreach (ActivityGiftData tGiftData in pData.mGiftList)
        {
            if (mTopItemList.ContainsKey(tGiftData.nGiftId))
            {
                mTopItemList[tGiftData.nGiftId].SetOpen(tGiftData.nGiftState == 2);
            }
        }
    }
}
