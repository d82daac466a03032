/*
 * Shows one activity gift: a grid of reward slots built from the gift's content strings, a set of
 * state widgets that exclude one another, and optional price and remaining-count labels. InitItem
 * must run first, because it stores the metadata and gift id that the claim and buy handlers read
 * later. Slots are kept in a list that only grows; later calls reuse, add or hide slots to match
 * the new content length. Button handlers either send a gift request through ActivitiesGetGiftData
 * or open windows through UIWindowManager. A diamond purchase goes through a yes/no dialog whose
 * callback sends the same request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 活动奖励礼品
/// </summary>
public class RechargeActivitiesItem : MonoBehaviour {
    public UILabel mTips;
    public UILabel mLeftCountText;
    public UILabel mBuyPriceText;
    public GameObject mGainedObj;
    public GameObject mUnCompeteObj;
    public GameObject mTimeOverObj;
    public GameObject mCountOverObj;
    public UIButton mCompeteBtn;
    public UIButton mVIPBtn;
    public UIButton mChargeBtn;
    public UIButton mBuyBtn;
    public UIGrid mItemGrid;
    /// <summary>
    /// 记录礼品id
    /// </summary>
    [HideInInspector]
    public int mGiftID;

    /// <summary>
    /// Invoked by OnUnCompeteButtonClick; if it is left null, that click does nothing.
    /// </summary>
    [HideInInspector]
    public EventWithNoArgs UnCompeteButtonEvent;

    /// <summary>
    /// Set by InitItem and read by OnBuyButtonClick for the purchase cost, so InitItem must run
    /// before any buy click.
    /// </summary>
    private RechargeActivitiesItemMetadata mMetaData;
    /// <summary>
    /// Slot components, index-aligned with giftContentClient. Entries past the current content
    /// length are kept but hidden.
    /// </summary>
    private List<RechargeActivitiesGift> pGiftsList = new List<RechargeActivitiesGift>();
    /// <summary>
    /// 刷新礼品信息
    /// </summary>
    /// <param name="pGiftPrefab">礼品对象</param>
    /// <param name="data">礼品资料</param>
    public void InitItem(GameObject pGiftPrefab, RechargeActivitiesItemMetadata data) {
        mMetaData = data;
        mGiftID = data.giftId;
        int tCount = 0;
        // Example: with 5 pooled slots and 3 content strings, slots 0-2 are reactivated and
        // refilled and slots 3-4 are hidden below. With 7 strings, 2 new slots are instantiated
        // under the grid and appended.
        for (int i = 0; i < data.giftContentClient.Length; i++)
        {
            if (i < pGiftsList.Count)
            {
                RechargeActivitiesGift tGift = pGiftsList[i];
                tGift.gameObject.SetActive(true);
                tGift.InitGiftByResourceData(ResourceData.FromString(data.giftContentClient[i]));
                if (mTips != null)
                {
                    // Only set inside the loop, so an empty giftContentClient leaves the previous
                    // tips text in place.
                    mTips.text = Localization.Get(data.giftNameID.ToString()); 
                }
            }
            else
            {
                // New slots are parented to the grid, so Reposition lays them out together with
                // the reused ones.
                GameObject tGiftObj = NGUITools.AddChild(mItemGrid.gameObject, pGiftPrefab);
                RechargeActivitiesGift tGift = tGiftObj.GetComponent<RechargeActivitiesGift>();
                pGiftsList.Add(tGift);
                tGift.InitGiftByResourceData(ResourceData.FromString(data.giftContentClient[i]));
                if (mTips != null)
                {
                    mTips.text = Localization.Get(data.giftNameID.ToString()); 
                }
            }
        }
        if (pGiftsList.Count > data.giftContentClient.Length)
        {
            for (int i = data.giftContentClient.Length; i < pGiftsList.Count; i++)
            {
                pGiftsList[i].gameObject.SetActive(false);
            }
        }
        // Runs after every slot has been refilled, added or hidden, so the grid lays out the final
        // set.
        mItemGrid.Reposition();
        if (mLeftCountText != null)
        {
            // Hidden on every init. ShowLeftCount must be called after InitItem to show it again.
            mLeftCountText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 设置礼品状态
    /// </summary>
    /// <param name="pState"></param>
    /// <param name="bHideUnComplete"></param>
    public void SetButtonState(GiftState pState, bool bHideUnComplete=false)
    {
        if (mCompeteBtn != null)
        {
            // Each state widget is active only when pState matches it. Every widget is
            // null-checked, so a prefab may leave any of them unassigned.
            mCompeteBtn.gameObject.SetActive(pState == GiftState.Competed);
        }
        if (mVIPBtn != null)
        {
            mVIPBtn.gameObject.SetActive(pState == GiftState.VIP);
        }
        if (mChargeBtn != null)
        {
            mChargeBtn.gameObject.SetActive(pState == GiftState.Charge);
        }
        if (mBuyBtn != null)
        {
            mBuyBtn.gameObject.SetActive(pState == GiftState.Buy);
        }
        if (mGainedObj != null)
        {
            mGainedObj.gameObject.SetActive(pState == GiftState.Gained);
        }
        if (mUnCompeteObj != null)
        {
            mUnCompeteObj.gameObject.SetActive(pState == GiftState.UnComplete);
        }
        if (mTimeOverObj != null)
        {
            mTimeOverObj.gameObject.SetActive(pState == GiftState.TimeOver);
        }
        if (mCountOverObj != null)
        {
            // The count-over marker is always hidden here; only SetCountOver shows it.
            mCountOverObj.SetActive(false);
        }
        // With bHideUnComplete set, the uncomplete marker stays hidden even when pState is
        // UnComplete.
        if (bHideUnComplete && mUnCompeteObj != null)
        {
            mUnCompeteObj.SetActive(false);
        }
    }

    /// <summary>
    /// 设置购买价钱显示
    /// </summary>
    /// <param name="pPrice">购买价格</param>
    public void ShowBuyPrice(int pPrice)
    {
        if (mBuyPriceText != null)
        {
            mBuyPriceText.gameObject.SetActive(true);
            mBuyPriceText.text = pPrice.ToString();
            // Sets the cell height to 100 and lays the grid out again. InitItem does not change
            // cellHeight back; ShowLeftCount sets the same value.
            mItemGrid.cellHeight = 100;
            mItemGrid.Reposition();
        }
    }

    /// <summary>
    /// 设置购买次数
    /// </summary>
    /// <param name="leftCount"></param>
    public void ShowLeftCount(int leftCount)
    {
        if (mLeftCountText != null)
        {
            mLeftCountText.gameObject.SetActive(true);
            // Example: 2 is shown green, while 0 or any negative value is shown red. The colored
            // number is then placed into the localized SurplusText format.
            String tColor = leftCount > 0 ? leftCount.ToString().ChangeColor(TextColor.Green) : leftCount.ToString().ChangeColor(TextColor.Red);
            mLeftCountText.text = string.Format(Localization.Get("SurplusText"), tColor);
            mItemGrid.cellHeight = 100;
            mItemGrid.Reposition();
        }
    }

    /// <summary>
    /// 设置完成次数
    /// </summary>
    public void SetCountOver()
    {
        // The reverse of SetButtonState: every state widget and button is hidden and only the
        // count-over marker is shown.
        if (mChargeBtn != null)
        {
            mChargeBtn.gameObject.SetActive(false);
        }
        if (mCompeteBtn != null)
        {
            mCompeteBtn.gameObject.SetActive(false);
        }
        if (mVIPBtn != null)
        {
            mVIPBtn.gameObject.SetActive(false);
        }
        if (mBuyBtn != null)
        {
            mBuyBtn.gameObject.SetActive(false);
        }
        if (mGainedObj != null)
        {
            mGainedObj.SetActive(false);
        }
        if (mUnCompeteObj != null)
        {
            mUnCompeteObj.SetActive(false);
        }
        if(mTimeOverObj!=null)
        {
            mTimeOverObj.SetActive(false);
        }
        if (mCountOverObj != null)
        {
            mCountOverObj.SetActive(true);
        }
    }

    /// <summary>
    /// 点击领取按钮
    /// </summary>
    public void OnCompeteButtonClick()
    {
        // Sends the request for the gift id that InitItem stored.
        ActivitiesGetGiftData.RequestGiftData(mGiftID);
    }

    /// <summary>
    /// 未达成按钮点击事件
    /// </summary>
    public void OnUnCompeteButtonClick()
    {
        if (UnCompeteButtonEvent != null)
        {
            UnCompeteButtonEvent();
        }
    }

    /// <summary>
    /// 点击充值
    /// </summary>
    public void OnChargeButtonClick()
    {
        // Opens the VIP window with argument 1; OnVIPButtonClick opens the same window with 0.
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, new object[]{1});
    }

    /// <summary>
    /// 点击VIP
    /// </summary>
    public void OnVIPButtonClick()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, new object[] { 0 });
    }

    /// <summary>
    /// 点击钻石购买项目
    /// </summary>
    public void OnBuyButtonClick()
    {
        // Compares the current diamonds with Value1 of the parsed purchaseCost. Equality counts as
        // enough, so 300 diamonds can buy a gift that costs 300.
        if (PlayerDetailData.getCurrent().diamond >= ResourceData.FromString(mMetaData.purchaseCost).Value1)
        {
            // OnDlgResoponseHandle receives the dialog result; the cost is parsed again to build
            // the message.
            DlgYesNoUIData tDlgUIData = new DlgYesNoUIData(OnDlgResoponseHandle,
                                                           string.Empty,
                                                           string.Format(Localization.Get("TakeDiamondBuyGift"),
                                                                         ResourceData.FromString(mMetaData.purchaseCost).
                                                                                 Value1));
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, new object[] { tDlgUIData });
        }
        else
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal,
                                                           new object[]
                                                           {
                                                               string.Format(Localization.Get("NotEnoughDiamond"))
                                                           });
        }
    }

    /// <summary>
    /// Only result 1 sends the request, through the same call the claim button uses; any other
    /// result does nothing.
    /// </summary>
    private void OnDlgResoponseHandle(int result)
    {
        if (result == 1)
        {
            ActivitiesGetGiftData.RequestGiftData(mGiftID);
        }
    }
}
