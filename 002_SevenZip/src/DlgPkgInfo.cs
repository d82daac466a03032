/*
 * Shows a gift package's contents. It looks up the package by id, shows one icon and count per
 * giftContent entry up to the number of preset slots, and hides the unused slots. It then lays out
 * the grid and scales the dialog in.
 */
using System.Collections.Generic;
using UnityEngine;

public class DlgPkgUIData
{
    public int mPkgId;

    public DlgPkgUIData(int tPkgId)
    {
        mPkgId = tPkgId;
    }
}

public class DlgPkgInfo : UIWindow {

    public TweenScale mTweenScale;

    public UILabel mTitle;
    public UIGrid mGrid;

    /// <summary>
    /// Parallel to mItemCount by index. mItemCount needs at least as many entries as this list.
    /// </summary>
    public List<ItemIconNormal> mItemList;
    public List<UILabel> mItemCount;

    protected override void OnOpen(params object[] args)
    {
        DlgPkgUIData tUnitData = (DlgPkgUIData)args[0];
        GiftPackageMetadata tMetadata = GiftPackageDataStore.getGiftPackageData(tUnitData.mPkgId);
        mTitle.text = Localization.Get(tMetadata.giftNameID.ToString());
        
        string[] tDatas = tMetadata.giftContent;
        for (int i = 0; i < mItemList.Count; i++)
        {
            // Entries beyond the slot count are not shown. For example, 5 entries and 4 slots show
            // the first 4.
            if (i < tDatas.Length)
            {
                mItemList[i].gameObject.SetActive(true);
                mItemCount[i].gameObject.SetActive(true);
                // Each entry is parsed by ResourceData.FromString. Value1 is the item id and
                // Value2 is the count.
                mItemList[i].InitItemIcon(ResourceData.FromString(tDatas[i]).Value1, true);
                mItemCount[i].text = ResourceData.FromString(tDatas[i]).Value2.ToString();
            }
            else
            {
                mItemList[i].gameObject.SetActive(false);
                mItemCount[i].gameObject.SetActive(false);
            }
        }

        // Lays out the grid after slots change their active state.
        mGrid.Reposition();

        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
    }

    public void OnCloseButton()
    {
        mTweenScale.onFinished.Add(new EventDelegate(CloseEvent));
        mTweenScale.PlayReverse();
    }

    private void CloseEvent()
    {
        gameObject.SetActive(false);
    }
}
