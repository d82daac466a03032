/*
 * Shows a daily recharge activity with one gift: the detail item and its state, today's recharge
 * amount and a countdown. InitPanel fills the detail item once. RefreshPanel then reads
 * DailyRechargeData and keeps its first gift in mCurrentGiftData for the gain button. Update keeps
 * the countdown current and refreshes once at zero.
 */
using UnityEngine;

public class UIDailyRechargePanel : UIActivitiesRefreshPanel
{
	public RechargeActivitiesItem mActivitiesItem;
	public UIButton mChargeButton;
	public UILabel mTodayRechargeLabel;
	public UILabel mLeftTimeText;
	public UISprite Advitise1;
	public UISprite Advitese2;

	ActivityGiftData mCurrentGiftData;

	DailyRechargeData pData;
	bool bTimeOver = false;

	public override void InitPanel(int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd)
	{
		base.InitPanel(pActivityID, pParentPanelDepth, pParentWnd);
		// The item metadata is read from activity 12's first content entry, whatever pActivityID
		// is.
		RechargeActivitiesMetadata metadata = RechargeActivitiesDataStore.getDataByID(12);
		RechargeActivitiesItemMetadata actMetadata = RechargeActivitiesItemDataStore.getDataByID(metadata.activitiesContent[0]);
		if (actMetadata != null)
		{
			mActivitiesItem.InitItem (GetModelGiftPref(), actMetadata);
		}
		Advitise1.MakePixelPerfect ();
		Advitese2.MakePixelPerfect ();
		RefreshPanel ();
    }

	public override void RefreshPanel()
	{
		base.RefreshPanel ();
		pData = ActivitiesInfoData.GetActiviesData(mActivityID) as DailyRechargeData;
		if (pData != null)
		{
			if (pData.mGiftList.Count > 0)
			{
				// Only the first gift is shown; its raw state is cast to GiftState, and the charge
				// button shows only while that state is 0.
				mCurrentGiftData = pData.mGiftList[0];
				mActivitiesItem.SetButtonState((GiftState)mCurrentGiftData.nGiftState, true);
				mChargeButton.gameObject.SetActive(mCurrentGiftData.nGiftState == 0);
			}
            // Other currencies leave the label unchanged.
            if (GameCore.singleTon().mCurrencyType == CurrencyType.RMB)
            {
                mTodayRechargeLabel.text = pData.TodayRecharge.ToString() + Localization.Get("MoneyText");
            }
            else if (GameCore.singleTon().mCurrencyType == CurrencyType.Dollar)
            {
                mTodayRechargeLabel.text = Localization.Get("Dollor") + pData.TodayRecharge.ToString();
            }
		}
	}

	void Update()
	{
		if (pData == null)
			return;
		int hour = pData.mLeftTime / 3600;
		int min = pData.mLeftTime % 3600 / 60;
		int sec = pData.mLeftTime % 60;
		if (pData.mLeftTime > 0)
		{
			mLeftTimeText.text = Tools.AddTimeZone(string.Format("{0:00}:{1:00}:{2:00}",hour,min,sec));
		}
		else
		{
			mLeftTimeText.text = Tools.AddTimeZone("00:00:00");
			// Refreshes once when the time runs out; the flag is never cleared in this class.
			if (!bTimeOver)
			{
				bTimeOver = true;
				RefreshPanel();
			}
		}
	}

	public void OnChargeButton()
	{
		Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, new object[1]{1});
	}

	public void OnGainButton()
	{
		DailyRechargeData pData = ActivitiesInfoData.GetActiviesData(mActivityID) as DailyRechargeData;
		// Until RefreshPanel has found a gift, mCurrentGiftData is null and a tap does nothing.
		if (mCurrentGiftData != null)
		{
			ActivitiesGetGiftData.RequestGiftData(mCurrentGiftData.nGiftId);
		}
	}

	void ActivityTimeIsOver()
	{
		RefreshPanel();
	}
}
