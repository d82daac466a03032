/*
 * Shows a panel listing how much of each donatable asset is held, opened and closed with a scale
 * tween. OnShow activates it, fills rows from the cached SocialityAssetsData at once, and when the
 * opening tween ends requests fresh assets; the SocialityAssetsRequest event then calls
 * RefreshPanel again. Rows are kept in mPropertyItems and reused across refreshes, and the scroll
 * view is reset on the next Update after rows change.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SocialityStorehouse : MonoNotifier
{
    public TweenScale mTweenScale;

    public UIScrollView mScrollView;

    public UIGrid mGrid;

    public GameObject mItemPref;

    /// <summary>
    /// Set by RefreshPanel and cleared by Update, which defers ResetPosition to the next Update
    /// instead of calling it inline.
    /// </summary>
    bool mbNeedAdjustScroll;

    private SocialityAssetsData mData;
    private List<SocialityDonateMetadata> mDonateMetaList;
    private List<SocialityPropertyItem> mPropertyItems = new List<SocialityPropertyItem>();

    void Awake()
    {
        // The template stays hidden; each clone made from it is switched on explicitly.
        mItemPref.SetActive(false);
    }

    public void OnShow()
    {
        gameObject.SetActive(true);

        // Clearing removes an OnHide added by an earlier close, so only RequesetData runs when
        // this opening tween ends.
        mTweenScale.onFinished.Clear();
        mTweenScale.onFinished.Add(new EventDelegate(RequesetData));
        mTweenScale.PlayForward();

        RefreshPanel();
    }

    void Update()
    {
        if (mbNeedAdjustScroll)
        {
            mScrollView.ResetPosition();
            mbNeedAdjustScroll = false;
        }
    }

    public void RefreshPanel(params object[] args)
    {
        mData = Singleton<DataManager>.Instance.getData<SocialityAssetsData>();
        if (mData == null)
        {
            return;
        }

        mDonateMetaList = Singleton<DataManager>.Instance.getDataStore<SocialityDonateDataStore>().getAll();
        for (int i = 0; i < mDonateMetaList.Count; ++i)
        {
            // A new row is created only when the pool is shorter than the donate list; otherwise
            // the existing row at i is reused.
            if (mPropertyItems.Count <= i)
            {
                GameObject obj = NGUITools.AddChild(mGrid.gameObject, mItemPref);
                obj.SetActive(true);
                mPropertyItems.Add(obj.GetComponent<SocialityPropertyItem>());
            }

            SocialityPropertyItem propertyItem = mPropertyItems[i];
            propertyItem.gameObject.SetActive(true);
            // Only the first entry of contributionList decides whether the row shows gold or an
            // item.
            ResourceData donateData = ResourceData.FromString(mDonateMetaList[i].contributionList[0]);

            if (donateData.Type == ResourceType.Gold)
            {
                propertyItem.SetPropertyCoin(SocialityInfoData.getCurrent().gold);
                propertyItem.name = "item_0";
            }
            else if (donateData.Type == ResourceType.Item)
            {
                // Gold rows are named item_0 and item rows item_{i+1}, e.g. index 2 gives item_3.
                propertyItem.name = string.Format("item_{0}", i + 1);

                // The count is reset to 0 and then set from the goodsList entry with the same type
                // and Value1; if none matches it stays 0, and if several match the last one wins.
                donateData.Value2 = 0;
                foreach (ResourceData data in mData.goodsList)
                {
                    if (data.Type == donateData.Type && data.Value1 == donateData.Value1)
                        donateData.Value2 = data.Value2;
                }

                propertyItem.SetPropertyItem(donateData);
            }
        }

        if (mDonateMetaList.Count < mPropertyItems.Count)
        {
            // Rows left over from a longer earlier list are hidden rather than destroyed.
            for (int i = mDonateMetaList.Count; i < mPropertyItems.Count; ++i)
            {
                mPropertyItems[i].gameObject.SetActive(false);
            }
        }

        mGrid.Reposition();
        mbNeedAdjustScroll = true;
    }

    void OnHide()
    {
        gameObject.SetActive(false);
    }

    public void OnClickClose()
    {
        // Clearing keeps RequesetData from firing when the closing tween ends.
        mTweenScale.onFinished.Clear();
        mTweenScale.AddOnFinished(new EventDelegate(OnHide));
        mTweenScale.PlayReverse();
    }

    void RequesetData()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        SocialityAssetsData.RequestAssets();
    }

    void OnEnable()
    {
        base.AddEventHandler(SocialityEvent.SocialityAssetsRequest.ToString(), this.RefreshPanel);
    }

    void OnDisable()
    {
        base.RemoveEventHandler(SocialityEvent.SocialityAssetsRequest.ToString(), this.RefreshPanel);
    }
}
