/*
 * Shows a total-recharge activity: a row of top gift icons, one detailed item for the selected
 * gift, the recharged total with its currency, a localized advert image and a countdown. InitPanel
 * builds the icons once from the new metadata. RefreshPanel reloads pData, selects the first gift,
 * refreshes the item and icons, redraws the countdown through Update and sets the currency label.
 * Picking an icon runs a forward tween that swaps the item when it finishes, then a reverse tween
 * after the tween's duration.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICommonRechargePanel : UIActivitiesRefreshPanel
{
    public GameObject mLeftTimeObj;
    public UILabel mLeftTimeText;
    public UILabel mConsumeText;
    public UILabel MonetaryType;

    public TweenPosition tTweenPosition;
    public UITexture AdvertiseTexture;
    int mGiftId;

    int mLeftTime;
    bool bTimeOver;
    CommonTotalRechargeData pData;

    public UIGrid mTopGrid;
    public RechargeActivitiesItem mActivitiesItem;

    /// <summary>
    /// Keyed by gift id, so each gift has at most one icon; gifts without an icon are skipped when
    /// states are applied.
    /// </summary>
    Dictionary<int, ActivitiesTopGiftItem> mTopItemList = new Dictionary<int, ActivitiesTopGiftItem>();

    public UICommonRechargePanel() : base()
    {

    }

    public override void InitPanel(int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd)
    {
        base.InitPanel(pActivityID, pParentPanelDepth, pParentWnd);


        // Icons and the image come only from the new metadata store, used for activity ids of 20
        // or more.
        if (pActivityID >= 20)
        {
            RechargeActivitiesNewMetadata data = RechargeActivitiesNewDataStore.getDataByID(pActivityID);
            for (int i = 0; i < data.activitiesContent.Length; i++)
            {
                RechargeActivitiesItemMetadata tdata = RechargeActivitiesItemDataStore.getDataByID(data.activitiesContent[i]);
                if (!mTopItemList.ContainsKey(tdata.giftId))
                {
                    GameObject pItemObj = NGUITools.AddChild(mTopGrid.gameObject, GetTopItemGiftPref());
                    ActivitiesTopGiftItem item = pItemObj.GetComponent<ActivitiesTopGiftItem>();
                    mTopItemList.Add(tdata.giftId, item);
                    item.EventWithGiftID = new EventWithOneArg<int>(OnTopSelect);
                    item.InitItem(RechargeActivitiesType.CommonTotalRecharge, tdata);
                }
            }

            // The texture name joins imagesId, an underscore and the numeric language value, so 7
            // and 2 give "7_2".
            string imageID = data.imagesId + "_" + ((int)GameCore.singleTon().mCurrentLanguage).ToString();
            Texture mImageTexture = ResourceLoader.loadActivityCommonTexture(imageID);
            if (mImageTexture != null)
            {
                AdvertiseTexture.mainTexture = mImageTexture;
                AdvertiseTexture.MakePixelPerfect();
            }
        }

        mTopGrid.Reposition();
        RefreshPanel();
    }

    public override void RefreshPanel()
    {
        pData = ActivitiesInfoData.GetActiviesData(mActivityID) as CommonTotalRechargeData;

        if (pData != null && pData.mGiftList.Count > 0)
        {
            // Each refresh goes back to the first gift; an empty list leaves the panel as it is.
            mGiftId = pData.mGiftList[0].nGiftId;
            RefreshItemData();

            // The total uses the Dollar prefix only when the currency setting is Dollar.
            mConsumeText.text = (GameCore.singleTon().mCurrencyType == CurrencyType.Dollar ? Localization.Get("Dollor") + " " : "") + pData.mRechargeValue.ToString();

            //特殊处理Top Icon的状态
            RefreshTopIconState();
        }

        // Calling Update here shows the countdown at once instead of on the next frame.
        Update();

        if (GameCore.singleTon().mCurrencyType == CurrencyType.RMB)
        {
            MonetaryType.text = Localization.Get("MoneyText");

        }
        else if (GameCore.singleTon().mCurrencyType == CurrencyType.Dollar)
        {
            MonetaryType.text = Localization.Get("Dollor");
        }

        // The label is hidden for Dollar, where mConsumeText already carries the prefix, and shown
        // for every other currency. A currency other than RMB or Dollar keeps the label's previous
        // text.
        MonetaryType.gameObject.SetActive(!(GameCore.singleTon().mCurrencyType == CurrencyType.Dollar));
    }

    void OnTopSelect(int pGiftId)
    {
        mGiftId = pGiftId;
        // Clearing the handlers first means only this selection's RefreshItemData runs when the
        // forward tween finishes.
        tTweenPosition.onFinished.Clear();
        tTweenPosition.onFinished.Add(new EventDelegate(RefreshItemData));
        tTweenPosition.PlayForward();

        Invoke("PlayBackAnimation", tTweenPosition.duration);
    }

    void RefreshItemData()
    {
        RechargeActivitiesItemMetadata idata = RechargeActivitiesItemDataStore.getDataByID(mGiftId);

        mActivitiesItem.InitItem(GetModelGiftPref() ,idata);

        foreach (ActivityGiftData data in pData.mGiftList)
        {
            if (data.nGiftId == mGiftId)
            {
                // State 0 is shown as GiftState value 5; other states are cast as they are.
                GiftState state = (GiftState)((data.nGiftState == 0) ? 5 : data.nGiftState);
                mActivitiesItem.SetButtonState(state, true);
            }

            if (mTopItemList.ContainsKey(data.nGiftId))
            {
                // Each icon gets its point from its own gift having state 1; the following loop
                // marks only the selected gift.
                mTopItemList[data.nGiftId].ShowPoint(data.nGiftState == 1);
            }
        }

        foreach (int key in mTopItemList.Keys)
        {
            mTopItemList[key].SetSelected(key == mGiftId);
        }
    }

    void PlayBackAnimation()
    {
        // Clearing keeps the reverse tween from running RefreshItemData again.
        tTweenPosition.onFinished.Clear();
        tTweenPosition.PlayReverse();
    }

    public void RefreshTopIconState()
    {
            foreach (ActivityGiftData data in pData.mGiftList)
            {
                if (mTopItemList.ContainsKey(data.nGiftId))
                {
                    // An icon is set open only when its gift's state is 2.
                    mTopItemList[data.nGiftId].SetOpen(data.nGiftState == 2);
                }
            }
        
    }

    void Update()
    {
        if (pData == null) { return;}

        // mLeftTime counts seconds; 3661 gives 1, 1 and 1, shown as "01:01:01".
        int hour = pData.mLeftTime / 3600;
        int minute = (pData.mLeftTime % 3600) / 60;
        int second = (pData.mLeftTime % 60);
        if (pData.mLeftTime > 0)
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
                // Setting the flag before RefreshPanel stops that method's call to Update from
                // refreshing again, so expiry refreshes only once.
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
