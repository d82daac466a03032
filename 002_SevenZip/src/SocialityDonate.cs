/*
 * Builds a donation panel whose grid lists every donation entry from the donation data store,
 * followed by the current asset goods that no entry already covers. Each grid view reuses the same
 * prefab. A click on an entry routes to either the gold sub-window or the goods sub-window, chosen
 * by the type of that entry's first contribution. While the panel is enabled, a donate-request
 * event triggers an asset fetch and an assets event rebuilds the grid. Opening and closing are
 * animated by one scale tween.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SocialityDonate : MonoNotifier
{
    public SocialityDonateGoldWnd mGoldDonate;
    public SocialityDonateGoodsWnd mGoodsDonate;
    public UIScrollView mScrollView;
    public GameObject mDonateItemPrefab;
    public UIGrid mGrid;
    public TweenScale mTweenScale;
    /// <summary>
    /// Never assigned or read in this class.
    /// </summary>
    private String strDonateFormate;

    List<SocialityPropertyItem> mPropertyItems = new List<SocialityPropertyItem>();
    Dictionary<int, SocialityPropertyItem> mAssetItems = new Dictionary<int, SocialityPropertyItem>();
    List<int> mDonateContainsItemList = new List<int>();

    private bool isInit;
    SocialityInfoData mInfoData;

    List<SocialityDonateMetadata> mDonateMetaList;

    void Awake()
    {
        // The prefab only serves as a template, so it is hidden and each clone is activated after
        // creation.
        mDonateItemPrefab.SetActive(false);
    }

    public void OnShow()
    {
        // The list draws one level above this panel and both sub-windows two levels above it, so
        // an open sub-window covers the list.
        mScrollView.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 1;
        mGoldDonate.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 2;
        mGoodsDonate.GetComponent<UIPanel>().depth = GetComponent<UIPanel>().depth + 2;
        this.gameObject.SetActive(true);
        mGoldDonate.OnHide();
        mGoodsDonate.OnHide();
        mScrollView.ResetPosition();

        // Clears any CloseWindow callback left from a previous close, so finishing the open tween
        // doesn't deactivate the panel.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
        RefreshPanel();
    }

    public void RefreshPanel(params object[] args)
    {
        // Rebuilt on every refresh, so item ids from earlier metadata never hide asset goods.
        mDonateContainsItemList.Clear();
        var donateDataStore = Singleton<DataManager>.Instance.getDataStore<SocialityDonateDataStore>();

        mDonateMetaList = donateDataStore.getAll();

        for (int i = 0; i < mDonateMetaList.Count; i++)
        {
            // Donation views are reused by index and only created when the metadata list is longer
            // than the pool, so repeated refreshes don't duplicate rows.
            if (mPropertyItems.Count <= i)
            {
                GameObject mDonateItem = NGUITools.AddChild(mGrid.gameObject, mDonateItemPrefab);
                mDonateItem.SetActive(true);
                mPropertyItems.Add(mDonateItem.GetComponent<SocialityPropertyItem>());
            }

            SocialityPropertyItem propertyItem = mPropertyItems[i];
            propertyItem.OnDonateClick = OnClickDonate;
            // Only the first contribution entry decides whether a row is treated as gold or item;
            // other types get the click handler but no setup.
            ResourceData resourceData = ResourceData.FromString(mDonateMetaList[i].contributionList[0]);

            if (resourceData.Type == ResourceType.Gold)
            {
                propertyItem.gameObject.name = string.Format("item_0");
                propertyItem.SetDonateItem(mDonateMetaList[i].donateId);
            }

            else if (resourceData.Type == ResourceType.Item)
            {
                // Item rows are named after their position plus one, for example index 2 becomes
                // item_3, while any gold row is item_0.
                propertyItem.gameObject.name = string.Format("item_{0}", i + 1);
                resourceData.Value2 = BagData.GetItemCount(resourceData.Value1);
                propertyItem.SetDonateItem(mDonateMetaList[i].donateId);
                // Records the item id so the asset loop below skips goods that already have a
                // donation row.
                mDonateContainsItemList.Add(resourceData.Value1);
            }
        }
          
        List<ResourceData> resourceList = SocialityAssetsData.getCurrent().goodsList;
        for (int i =0; i < resourceList.Count; i++)
        {
            if (mDonateContainsItemList.Contains(resourceList[i].Value1))
            {
                continue;
            }

            // Asset views are keyed by item id, so a repeated refresh updates the existing view
            // instead of adding another.
            if (!mAssetItems.ContainsKey(resourceList[i].Value1))
            {
                GameObject mAssetItem = NGUITools.AddChild(mGrid.gameObject, mDonateItemPrefab);
                mAssetItem.SetActive(true);

                SocialityPropertyItem propertyItem = mAssetItem.GetComponent<SocialityPropertyItem>();

                mAssetItems.Add(resourceList[i].Value1, propertyItem);

               
               propertyItem.SetSocialityAssetResource(resourceList[i]);
            }else
            {
               
                SocialityPropertyItem propertyItem = mAssetItems[resourceList[i].Value1];
                propertyItem.SetSocialityAssetResource(resourceList[i]);
            }

        }
        }

    public void OnClickDonate(int pDonateId)
    {
        // Uses the same first-contribution type rule as RefreshPanel to pick which sub-window
        // opens.
        SocialityDonateMetadata donateMetaData = SocialityDonateDataStore.getDataById(pDonateId);
        string contribution = donateMetaData.contributionList[0];
        ResourceData resourceData = ResourceData.FromString(contribution);
        if (resourceData.Type == ResourceType.Gold)
        {
            mGoldDonate.OnShow(pDonateId);
        }
        else if (resourceData.Type == ResourceType.Item)
        {
            mGoodsDonate.OnShow(pDonateId);
        }
    }

    public void OnClickClosePanel()
    {
        mTweenScale.onFinished.Clear();
        // The panel is only deactivated once the reverse scale tween finishes.
        mTweenScale.AddOnFinished(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }

    public void CloseWindow()
    {
        this.gameObject.SetActive(false);
    }

    private void RequestAssetData(params object[] args)
    {
        SocialityAssetsData.RequestAssets();
    }
    #region bind
    private void OnEnable()
    {
        // Handlers exist only while the object is enabled, so events raised while it is hidden
        // neither fetch assets nor refresh.
        AddEventHandler(SocialityEvent.SocialityDonateRequest.ToString(), RequestAssetData);
        AddEventHandler(SocialityEvent.SocialityAssetsRequest.ToString(), RefreshPanel);
    }

    private void OnDisable()
    {
        RemoveEventHandler(SocialityEvent.SocialityDonateRequest.ToString(), RequestAssetData);
        RemoveEventHandler(SocialityEvent.SocialityAssetsRequest.ToString(), RefreshPanel);
    }
    #endregion
}
