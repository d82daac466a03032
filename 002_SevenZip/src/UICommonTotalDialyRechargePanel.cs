/*
 * Shows a cumulative daily recharge activity: a row of gift icons across the top, a detail item
 * for the selected gift, today's recharge amount and a countdown. InitPanel builds one icon per
 * distinct gift id and calls RefreshPanel. RefreshPanel reads the activity data into pData,
 * selects the first listed gift, and paints the detail, the icon flags and the amount. Tapping an
 * icon goes through OnTopSelect, which swaps the detail while a slide tween plays and then
 * reverses it. Update redraws the countdown each frame and refreshes the panel once when it
 * reaches zero.
 */
using UnityEngine;
using System.Collections.Generic;

public class UICommonTotalDialyRechargePanel : UIActivitiesRefreshPanel
{
	public UIGrid mTopGrid;

	public GameObject mLeftTimeObj;
	public UILabel mLeftTimeText;
	Dictionary<int, ActivitiesTopGiftItem> mTopItemList = new Dictionary<int, ActivitiesTopGiftItem>();

	public UILabel mTodayRechargeLabel;

	public RechargeActivitiesItem mActivitiesItem;
	public TweenPosition tTweenPosition;

	public UITexture AdvertiseTexture;
	int mGiftId = 0;
	int mLeftTime = 0;
	bool bTimeOver = false;
	CommonTotalDialyRechargeData pData;

	public override void InitPanel(int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd)
	{
		base.InitPanel(pActivityID, pParentPanelDepth, pParentWnd);


		// Icons and the advertisement texture are built only for activity ids of 20 and up, read
		// from the newer metadata store; lower ids leave the grid empty.
		if (pActivityID >= 20)
		{
			RechargeActivitiesNewMetadata metadata = RechargeActivitiesNewDataStore.getDataByID (pActivityID);
			for (int i=0; i<metadata.activitiesContent.Length; ++i)
			{
				RechargeActivitiesItemMetadata actMetadata = RechargeActivitiesItemDataStore.getDataByID (metadata.activitiesContent [i]);
				// A gift id that appears twice in the content list gets one icon; the dictionary
				// key is what later steps match data gift ids against.
				if (!mTopItemList.ContainsKey(actMetadata.giftId))
				{
					GameObject pIconObj = NGUITools.AddChild(mTopGrid.gameObject, GetTopItemGiftPref());
					ActivitiesTopGiftItem pItem = pIconObj.GetComponent<ActivitiesTopGiftItem>();
					mTopItemList.Add(actMetadata.giftId, pItem);
					pItem.EventWithGiftID = new EventWithOneArg<int>(OnTopSelect);
					pItem.InitItem (RechargeActivitiesType.CommonTotalRecharge, actMetadata);
				}

			}
			// The texture name joins the metadata image id with the current language's numeric
			// value, e.g. image id 7 and language value 1 give "7_1".
			string textureName = metadata.imagesId + "_" + ((int)GameCore.singleTon().mCurrentLanguage).ToString();
			Texture tex = ResourceLoader.loadActivityCommonTexture(textureName);
			if (tex != null) 
			{
				AdvertiseTexture.mainTexture = tex;
				AdvertiseTexture.MakePixelPerfect();
			}
		}
		mTopGrid.Reposition();
		RefreshPanel ();
    }

	public override void RefreshPanel()
	{
		pData = ActivitiesInfoData.GetActiviesData(mActivityID) as CommonTotalDialyRechargeData;
		// Before the data or any gift has arrived, nothing is shown.
		if (pData == null || pData.mGiftList.Count == 0)
		{
			return;
		}
		// Each refresh resets the selection to the first gift in the list, dropping any icon the
		// player picked.
		mGiftId = pData.mGiftList [0].nGiftId;
		RefreshItemData ();
		if (pData!=null)
		{
			RefreshTopIconState();
		}
		// Calling Update here sets the countdown label and its object at once, not on the next
		// frame.
		Update();
        // Currencies other than RMB and Dollar leave the label untouched.
        if (GameCore.singleTon().mCurrencyType == CurrencyType.RMB)
        {
            mTodayRechargeLabel.text = pData.mTodayRecharge.ToString() + Localization.Get("MoneyText");
        }
        else if (GameCore.singleTon().mCurrencyType == CurrencyType.Dollar)
        {
            mTodayRechargeLabel.text = Localization.Get("Dollor") + pData.mTodayRecharge.ToString();
        }
	}

    void OnTopSelect(int pGiftId)
    {
        mGiftId = pGiftId;

        // Clearing before Add keeps repeated taps from stacking RefreshItemData callbacks; the
        // detail swaps when the forward slide ends, and PlayBackAnimation runs one tween duration
        // later to slide it back.
        tTweenPosition.onFinished.Clear();
        tTweenPosition.onFinished.Add(new EventDelegate(this.RefreshItemData));
        tTweenPosition.PlayForward();

        Invoke("PlayBackAnimation", tTweenPosition.duration);
    }

	/// <summary>
	/// Rebuilds the detail item for mGiftId, sets its button from that gift's state, and marks each
	/// icon's point and selection. It reads pData, so it must run only after RefreshPanel has found
	/// data.
	/// </summary>
	void RefreshItemData()
	{
		RechargeActivitiesItemMetadata pMetadata = RechargeActivitiesItemDataStore.getDataByID(mGiftId);
        mActivitiesItem.InitItem(GetModelGiftPref(), pMetadata);
		foreach (ActivityGiftData data in pData.mGiftList)
		{
			if (data.nGiftId == mGiftId)
			{
				// A state of 0 is mapped to Charge (the recharge button) explicitly, as the other
				// recharge panels do; other values are cast as they are.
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

	void PlayBackAnimation()
	{
		// Clearing onFinished stops the reverse slide from rebuilding the detail a second time.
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
		// Splits the seconds left into clock fields, e.g. 3725 gives 1 hour, 2 minutes and 5
		// seconds, shown as "01:02:05"; hours over 99 print with more digits.
		int hour = pData.mLeftTime / 3600;
		int min = pData.mLeftTime % 3600 / 60;
		int sec = pData.mLeftTime % 60;
        
		if (pData.mLeftTime > 0)
		{
			mLeftTimeText.text = Tools.AddTimeZone(string.Format("{0:00}:{1:00}:{2:00}",hour,min,sec));
			if (!mLeftTimeObj.activeSelf)
			{
				mLeftTimeObj.SetActive(true);
			}
		}
		else
		{
			mLeftTimeText.text = Tools.AddTimeZone("00:00:00");
			// The flag is set before RefreshPanel runs, and RefreshPanel itself calls Update, so
			// that nested call finds the flag set and does not recurse; the refresh happens once
			// per panel.
			if (!bTimeOver)
			{
				bTimeOver = true;
				RefreshPanel();
			}
			if (mLeftTimeObj.activeSelf)
			{
				mLeftTimeObj.SetActive(false);
			}
		}
	}

	void ActivityTimeIsOver()
	{
		RefreshPanel();
	}
}
