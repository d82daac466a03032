/*
 * Shows a level-up reward activity with top gift icons and a detail item for the selected one,
 * with no countdown. InitPanel builds one icon per distinct gift id in the activity's metadata and
 * calls RefreshPanel. RefreshPanel reads LevelUpdateData, selects the first listed gift, and
 * refreshes the detail, point flags and open flags. Tapping an icon sets mGiftId and swaps the
 * detail when a slide tween finishes, then slides it back.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILevelUpdatePanel : UIActivitiesRefreshPanel
{
    public UIGrid mTopGrid;
    Dictionary<int, ActivitiesTopGiftItem> mTopItemList = new Dictionary<int, ActivitiesTopGiftItem>();
    public RechargeActivitiesItem mActivitiesItem;
    public TweenPosition tTweenPosition;
	public UISprite Advitise1;

    int mGiftId = 0;

    LevelUpdateData pData;

    public override void InitPanel(int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd)
    {
        base.InitPanel(pActivityID, pParentPanelDepth, pParentWnd);

        RechargeActivitiesMetadata metadata = RechargeActivitiesDataStore.getDataByID(pActivityID);
        for (int i = 0; i < metadata.activitiesContent.Length; i++)
        {
            RechargeActivitiesItemMetadata actMetadata = RechargeActivitiesItemDataStore.getDataByID(metadata.activitiesContent[i]);
            // A gift id already in the dictionary is skipped, so each id has a single icon.
            if (!mTopItemList.ContainsKey(actMetadata.giftId))
            {
                GameObject pIconObj = NGUITools.AddChild(mTopGrid.gameObject, GetTopItemGiftPref());
                ActivitiesTopGiftItem pItem = pIconObj.GetComponent<ActivitiesTopGiftItem>();
                mTopItemList.Add(actMetadata.giftId, pItem);
                pItem.InitItem(RechargeActivitiesType.LevelUpdate, actMetadata);
                pItem.EventWithGiftID = new EventWithOneArg<int>(OnTopSelect);
            }
        }
        mTopGrid.Reposition();
		Advitise1.MakePixelPerfect ();
        RefreshPanel();
    }

    public override void RefreshPanel()
    {
        pData = ActivitiesInfoData.GetActiviesData(mActivityID) as LevelUpdateData;
        // Selects the first gift in the server list; before the data or any gift has arrived,
        // nothing is shown.
        if (pData == null || pData.mGiftList.Count == 0)
        {
            return;
        }
        mGiftId = pData.mGiftList[0].nGiftId;
        RefreshItemData();
        RefreshTopIconState();
    }

    void OnTopSelect(int pGiftId)
    {
        mGiftId = pGiftId;

        // Clearing before Add leaves one callback after repeated taps; the detail changes only
        // once the forward slide ends.
        tTweenPosition.onFinished.Clear();
        tTweenPosition.onFinished.Add(new EventDelegate(this.RefreshItemData));
        tTweenPosition.PlayForward();

        // Invoke by name calls PlayBackAnimation after one tween duration, reversing the slide.
        Invoke("PlayBackAnimation", tTweenPosition.duration);
    }

    /// <summary>
    /// Relies on pData from RefreshPanel. It reinitialises the detail for mGiftId, casts the
    /// matching gift's raw state to the button state, and sets each icon's point and selection.
    /// </summary>
    void RefreshItemData()
    {
        RechargeActivitiesItemMetadata pMetadata = RechargeActivitiesItemDataStore.getDataByID(mGiftId);
        mActivitiesItem.InitItem(GetModelGiftPref(), pMetadata);
        foreach (ActivityGiftData data in pData.mGiftList)
        {
            if (data.nGiftId == mGiftId)
            {
                mActivitiesItem.SetButtonState((GiftState)data.nGiftState, true);
            }
            if (mTopItemList.ContainsKey(data.nGiftId))
            {
                mTopItemList[data.nGiftId].ShowPoint(data.nGiftState == (int)GiftState.Competed);
            }
        }
        foreach (int key in mTopItemList.Keys)
        {
            mTopItemList[key].SetSelected(key == mGiftId);
        }
    }

    void PlayBackAnimation()
    {
        // Clearing first stops the reverse slide from running RefreshItemData again.
        tTweenPosition.onFinished.Clear();
        tTweenPosition.PlayReverse();
    }

    public void RefreshTopIconState()
    {
        // Gifts without an icon are skipped; an icon is open only when its gift's state equals
        // Gained.
        foreach (ActivityGiftData data in pData.mGiftList)
        {
            if (mTopItemList.ContainsKey(data.nGiftId))
            {
                mTopItemList[data.nGiftId].SetOpen(data.nGiftState == (int)GiftState.Gained);
            }
        }
    }
}
