/*
 * Shows a daily-recharge activity with one gift, today's recharge total and a countdown. InitPanel
 * sets up the gift item and the localized advert image, stores the server data once in
 * mDailyRechargeData and calls RefreshPanel, which reads only the first gift's state. Update runs
 * the countdown and refreshes the panel once at expiry.
 */
using UnityEngine;

public class UICommonDailyRechargePanel : UIActivitiesRefreshPanel
{
    public GameObject mLeftTimeObj;
    public RechargeActivitiesItem mActivitiesItem;
    public UIButton mChargeButton;
    public UILabel mTodayRechargeLabel;
    public UILabel mLeftTimeText;
    public UITexture AdvertiseTexture;

    ActivityGiftData mCurrentGiftData;
    CommonDailyRechargeBaseData mDailyRechargeData;

    bool bTimeOver;

    public UICommonDailyRechargePanel() : base()
    {
        
    }

    public override void InitPanel(int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd)
    {
        base.InitPanel(pActivityID, pParentPanelDepth, pParentWnd);

        // Only activity ids of 20 or more read the new metadata store, and only its first content
        // entry becomes the item.
        if (pActivityID >= 20)
        {
            RechargeActivitiesNewMetadata data = RechargeActivitiesNewDataStore.getDataByID(pActivityID);
            RechargeActivitiesItemMetadata itemdata = RechargeActivitiesItemDataStore.getDataByID(data.activitiesContent[0]);
            if (itemdata != null)
            {
                mActivitiesItem.InitItem(GetModelGiftPref(),itemdata);
            }

            string imageID = data.imagesId + "_" + ((int)GameCore.singleTon().mCurrentLanguage).ToString();
            Texture mImageTexture = ResourceLoader.loadActivityCommonTexture(imageID);
            if (mImageTexture != null)
            {
                AdvertiseTexture.mainTexture = mImageTexture;
                AdvertiseTexture.MakePixelPerfect();
            }
        }

        // The data object is fetched only here; later refreshes reuse this reference rather than
        // asking ActivitiesInfoData again.
        mDailyRechargeData = ActivitiesInfoData.GetActiviesData(mActivityID) as CommonDailyRechargeBaseData;
        RefreshPanel();
    }

    public override void RefreshPanel()
    {
        base.RefreshPanel();
        if (mDailyRechargeData != null)
        {
            if (mDailyRechargeData.mGiftList.Count > 0)
            {
                mCurrentGiftData = mDailyRechargeData.mGiftList[0];

                mActivitiesItem.SetButtonState((GiftState)mCurrentGiftData.nGiftState, true);

                // The charge button shows only while the gift state is 0.
                mChargeButton.gameObject.SetActive(mCurrentGiftData.nGiftState == 0);
            }

            ActivitiesInfoData curData = DataManager.Instance.getData<ActivitiesInfoData>();
            // RMB puts the money text after the amount and Dollar puts its label before it; any
            // other currency leaves the label unchanged.
            if (GameCore.singleTon().mCurrencyType == CurrencyType.RMB)
            {
                mTodayRechargeLabel.text = curData.mTodayRecharge.ToString() + Localization.Get("MoneyText");
            }
            else if (GameCore.singleTon().mCurrencyType == CurrencyType.Dollar)
            {
                mTodayRechargeLabel.text = Localization.Get("Dollor") + curData.mTodayRecharge.ToString();
            }
        }
    }

    public void OnChargeButton()
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, 1);
    }

    public void OnGainButton()
    {
        if (mCurrentGiftData != null)
        {
            // If RefreshPanel found no gift, pressing does nothing.
            ActivitiesGetGiftData.RequestGiftData(mCurrentGiftData.nGiftId);
        }
    }

    /// <summary>
    /// Refreshes the panel with the same stored data object.
    /// </summary>
    void ActivityTimeIsOver()
    {
        RefreshPanel();
    }

    void Update()
    {
        if (mDailyRechargeData == null) { return; }
        
        // mLeftTime counts seconds; 7265 gives 2, 1 and 5, shown as "02:01:05".
        int hour = mDailyRechargeData.mLeftTime / 3600;
        int minute = (mDailyRechargeData.mLeftTime % 3600) / 60;
        int second = (mDailyRechargeData.mLeftTime % 60);
        if (mDailyRechargeData.mLeftTime > 0)
        {
            mLeftTimeText.text = Tools.AddTimeZone(string.Format("{0:00}:{1:00}:{2:00}", hour, minute, second));
            if (!mLeftTimeObj.activeSelf)
            {
                mLeftTimeObj.SetActive(true);
            }
        }
        else
        {
            mLeftTimeText.text = Tools.AddTimeZone("00:00:00");
            if (!bTimeOver)
            {
                // Setting the flag first limits the expiry refresh to a single call.
                bTimeOver = true;
                RefreshPanel();
            }

            if (mLeftTimeObj.activeSelf)
            {
                mLeftTimeObj.SetActive(false);
            }
        }
    }
}
