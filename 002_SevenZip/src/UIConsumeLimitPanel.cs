/*
 * Shows a limited consumption activity: top gift icons, a detail item for the selected gift, the
 * diamonds counted for the current cycle and a countdown. InitPanel builds one icon per distinct
 * gift id and calls RefreshPanel. RefreshPanel reads ConsumeLimitRewardData into pData, selects
 * the first listed gift, and refreshes the detail and icon flags. Icon taps go through
 * OnTopSelect's slide tween, and Update redraws the countdown each frame and refreshes once when
 * it reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIConsumeLimitPanel : UIActivitiesRefreshPanel
{
	public UIGrid mTopGrid;

	public UILabel mLeftTimeText;
	public UILabel mActivityDesc;
	public UILabel mConsumeText;
	Dictionary<int, ActivitiesTopGiftItem> mTopItemList = new Dictionary<int, ActivitiesTopGiftItem>();
	public RechargeActivitiesItem mActivitiesItem;
	public TweenPosition tTweenPosition;
	public UISprite Advitise1;

	int mLeftTime = 0;
	ConsumeLimitRewardData pData;
	bool bTimeOver = false;

	int mGiftId = 0;

	public override void InitPanel(int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd)
	{
		base.InitPanel(pActivityID, pParentPanelDepth, pParentWnd);

		// Icons come from the older metadata store, keyed by the activity id itself; duplicate
		// gift ids get a single icon.
		RechargeActivitiesMetadata metadata = RechargeActivitiesDataStore.getDataByID(pActivityID);
		for (int i = 0; i < metadata.activitiesContent.Length; i++)
		{
			RechargeActivitiesItemMetadata actMetadata = RechargeActivitiesItemDataStore.getDataByID(metadata.activitiesContent[i]);
			if (!mTopItemList.ContainsKey(actMetadata.giftId))
			{
				GameObject pIconObj = NGUITools.AddChild(mTopGrid.gameObject, GetTopItemGiftPref());
				ActivitiesTopGiftItem pItem = pIconObj.GetComponent<ActivitiesTopGiftItem>();
				mTopItemList.Add(actMetadata.giftId, pItem);
				pItem.InitItem (RechargeActivitiesType.ConsumeLimit, actMetadata);
				pItem.EventWithGiftID = new EventWithOneArg<int>(OnTopSelect);
			}
		}
		mTopGrid.Reposition();
		Advitise1.MakePixelPerfect ();
		RefreshPanel ();
    }

	public override void RefreshPanel()
	{
		pData = ActivitiesInfoData.GetActiviesData(mActivityID) as ConsumeLimitRewardData;
		// Without data, or with an empty gift list, the panel keeps its previous content and
		// mGiftId stays as it was.
		if (pData != null && pData.mGiftList.Count > 0)
		{
			mGiftId = pData.mGiftList [0].nGiftId;
			RefreshItemData ();
			// The seconds are multiplied by 1000 before formatting; while pData is set, Update
			// replaces this text each frame with its own "hh:mm:ss" form.
			mLeftTimeText.text = Tools.AddTimeZone (UsefulMath.getTime (pData.nLeftTime * 1000));
			mConsumeText.text = pData.nCycleDiamond.ToString ();
			RefreshTopIconState ();
		}

	}

    void OnTopSelect(int pGiftId)
    {
        mGiftId = pGiftId;

        // Clearing before Add leaves only one RefreshItemData to run when the forward slide ends;
        // PlayBackAnimation is scheduled one tween duration later.
        tTweenPosition.onFinished.Clear();
        tTweenPosition.onFinished.Add(new EventDelegate(this.RefreshItemData));
        tTweenPosition.PlayForward();

        Invoke("PlayBackAnimation", tTweenPosition.duration);
    }

    void PlayBackAnimation()
    {
        // Removing the callback keeps the reverse slide from rebuilding the detail again.
        tTweenPosition.onFinished.Clear();
        tTweenPosition.PlayReverse();
    }

	/// <summary>
	/// Relies on RefreshPanel having set pData. Every gift with an icon gets its point flag, and
	/// the selected gift also sets the detail button.
	/// </summary>
	void RefreshItemData()
	{
		RechargeActivitiesItemMetadata pMetadata = RechargeActivitiesItemDataStore.getDataByID(mGiftId);
        mActivitiesItem.InitItem(GetModelGiftPref(), pMetadata);
		foreach (ActivityGiftData data in pData.mGiftList)
		{
			if (data.nGiftId == mGiftId)
			{
				// A state of 0 is shown as Charge (the recharge button).
				GiftState state = data.nGiftState == 0 ? GiftState.Charge : (GiftState)data.nGiftState;
				mActivitiesItem.SetButtonState(state, true);				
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
		// e.g. 90061 seconds give hour 25, min 1 and sec 1, shown as "25:01:01".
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
			// The flag makes the zero-time refresh happen once; without it, RefreshPanel would run
			// on every frame after the time runs out.
			if (!bTimeOver)
			{
				bTimeOver = true;
				RefreshPanel();
			}
		}
	}
}
