/*
 * Shows a level reward activity: top gift icons, a detail item for the selected gift, the player's
 * level and a countdown. InitPanel builds icons from activity 2's metadata and calls RefreshPanel.
 * RefreshPanel reads LevelRewardData, shows the level, selects the first listed gift, and
 * refreshes the detail and icon flags. Icon taps swap the detail during a slide tween, and Update
 * keeps the countdown current and refreshes once when it reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILevelPanel : UIActivitiesRefreshPanel
{
	public UIGrid mTopGrid;
	public UILabel mLevText;
	public UILabel mLeftTimeText;
	Dictionary<int, ActivitiesTopGiftItem> mTopItemList = new Dictionary<int, ActivitiesTopGiftItem>();
	public RechargeActivitiesItem mActivitiesItem;
	public TweenPosition tTweenPosition;
	public UISprite Advitise1;

	int mGiftId;

	LevelRewardData pData;
	bool bTimeOver = false;

	public override void InitPanel(int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd)
	{
		base.InitPanel(pActivityID, pParentPanelDepth, pParentWnd);

		// Icons come from activity 2's content whatever pActivityID is; a repeated gift id gets
		// one icon.
		RechargeActivitiesMetadata metadata = RechargeActivitiesDataStore.getDataByID(2);
		for (int i = 0; i < metadata.activitiesContent.Length; i++)
		{
			RechargeActivitiesItemMetadata actMetadata = RechargeActivitiesItemDataStore.getDataByID(metadata.activitiesContent[i]);
			if (!mTopItemList.ContainsKey(actMetadata.giftId))
			{
				GameObject pIconObj = NGUITools.AddChild(mTopGrid.gameObject, GetTopItemGiftPref());
				ActivitiesTopGiftItem pItem = pIconObj.GetComponent<ActivitiesTopGiftItem>();
				mTopItemList.Add(actMetadata.giftId, pItem);
				pItem.InitItem (RechargeActivitiesType.Level, actMetadata);
				pItem.EventWithGiftID = new EventWithOneArg<int>(OnTopSelect);
			}
		}
		mTopGrid.Reposition();
		Advitise1.MakePixelPerfect ();
		RefreshPanel ();
    }

	public override void RefreshPanel()
	{
		// The cast gives null for a missing entry or another data type; then, or with no gift,
		// nothing is shown.
		pData = ActivitiesInfoData.GetActiviesData(mActivityID) as LevelRewardData;
		if (pData == null || pData.mGiftList.Count == 0)
		{
			return;
		}
		mLevText.text = pData.nPlayerLevel .ToString();
		// Each refresh moves the selection back to the first gift.
		mGiftId = pData.mGiftList [0].nGiftId;
		RefreshItemData ();
		RefreshTopIconState ();
	}

    void OnTopSelect(int pGiftId)
    {
        mGiftId = pGiftId;

        // Clearing before Add keeps a single RefreshItemData on the forward slide's end;
        // PlayBackAnimation reverses the slide after one tween duration.
        tTweenPosition.onFinished.Clear();
        tTweenPosition.onFinished.Add(new EventDelegate(this.RefreshItemData));
        tTweenPosition.PlayForward();

        Invoke("PlayBackAnimation", tTweenPosition.duration);
    }

	/// <summary>
	/// Needs pData from RefreshPanel. The selected gift sets the detail button, every gift with an
	/// icon gets its Competed point flag, and an icon is marked selected only when its key equals
	/// mGiftId.
	/// </summary>
	void RefreshItemData()
	{
		RechargeActivitiesItemMetadata pMetadata = RechargeActivitiesItemDataStore.getDataByID(mGiftId);
        mActivitiesItem.InitItem(GetModelGiftPref(), pMetadata);
		foreach (ActivityGiftData data in pData.mGiftList)
		{
			if (data.nGiftId == mGiftId)
			{
				// Unlike the top-up panels, a state of 0 is cast straight through instead of being
				// mapped to Charge.
				mActivitiesItem.SetButtonState((GiftState)data.nGiftState, true);				
			}
			if (mTopItemList.ContainsKey(data.nGiftId))
			{
				mTopItemList[data.nGiftId].ShowPoint (data.nGiftState == (int)GiftState.Competed);
			}
		}
		foreach (int key in mTopItemList.Keys)
		{
			mTopItemList[key].SetSelected(key == mGiftId);
		}
	}

    void PlayBackAnimation()
    {
        // Without this clear, the reverse slide would rebuild the detail again.
        tTweenPosition.onFinished.Clear();
        tTweenPosition.PlayReverse();
    }

	public void RefreshTopIconState()
	{
		foreach (ActivityGiftData data in pData.mGiftList)
		{
			if (mTopItemList.ContainsKey(data.nGiftId))
			{
				mTopItemList[data.nGiftId].SetOpen(data.nGiftState == (int)GiftState.Gained);				
			}
		}
	}

	void Update()
	{
		if (pData == null)
			return;
		// e.g. 7199 seconds give 1 hour, 59 minutes and 59 seconds, shown as "01:59:59".
		int hour = pData.nLeftTime / 3600;
		int min = pData.nLeftTime % 3600 / 60;
		int sec = pData.nLeftTime % 60;
		if (pData.nLeftTime > 0)
		{
			mLeftTimeText.text = Tools.AddTimeZone(string.Format("{0:00}:{1:00}:{2:00}",hour,min,sec));
		}
		else
		{
			mLeftTimeText.text = Tools.AddTimeZone("00:00:00");
			// Refreshes once at zero; the flag is not reset in this class.
			if (!bTimeOver)
			{
				bTimeOver = true;
				RefreshPanel();
			}
		}
	}

	void ActivityTimeIsOver()
	{
		RefreshPanel();
	}
}
