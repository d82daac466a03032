/*
 * Shows a total-consumption activity: a row of top gift icons, one detailed gift item for the
 * selected icon, the consumed total and a countdown. InitPanel builds the icons from the new
 * activity metadata and loads the localized advert image. RefreshPanel reads the server data into
 * pData, selects the first gift and updates the item and icons. Choosing an icon slides the item
 * with a tween, swaps its content when the forward tween ends and plays the tween back afterwards,
 * while Update redraws the countdown every frame.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICommonConsumePanel : UIActivitiesRefreshPanel
{
    public GameObject mLeftTimeObj;
    public UILabel mLeftTimeText;
    public UILabel mActivityDesc;
    public UILabel mConsumeText;

    public UIGrid mTopGrid;
    public RechargeActivitiesItem mActivitiesItem;
    public TweenPosition tTweenPosition;
    public UITexture AdvertiseTexture;

    int mLeftTime;

    /// <summary>
    /// Keyed by gift id, so a gift listed twice in the metadata gets one icon.
    /// </summary>
    Dictionary<int, ActivitiesTopGiftItem> mTopItemList = new Dictionary<int, ActivitiesTopGiftItem>();

    CommonTotalConsumeData pData;


    bool bTimeOver;

    int mGiftId;

    public UICommonConsumePanel() : base()
    {

    }
    public override void InitPanel(int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd)
    {
        base.InitPanel(pActivityID, pParentPanelDepth, pParentWnd);


        // Icons and the advert image are built only for activity ids of 20 or more, which use the
        // new metadata store.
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
                    item.InitItem(RechargeActivitiesType.CommonTotalConsume, tdata);

                    item.EventWithGiftID = new EventWithOneArg<int>(OnTopSelect);
                }
            }

            // The texture name joins imagesId and the numeric language value, so 12 and 1 give
            // "12_1". A missing texture leaves the current one in place.
            string imageID = data.imagesId+"_"+((int)GameCore.singleTon().mCurrentLanguage).ToString();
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
        pData = ActivitiesInfoData.GetActiviesData(mActivityID) as CommonTotalConsumeData;

        if (pData!= null && pData.mGiftList.Count > 0)
        {
            // Each refresh resets the selection to the first gift; an empty mGiftList leaves the
            // panel as it is.
            mGiftId = pData.mGiftList[0].nGiftId;
            RefreshItemData();

            mLeftTimeText.text = Tools.AddTimeZone(UsefulMath.getTime(pData.mLeftTime * 1000));
            mConsumeText.text = pData.mConsumeValue.ToString();

            //特殊处理Top Icon的状态
            RefreshTopIconState();
        }

    }

    void OnTopSelect(int pGiftId)
    {
        mGiftId = pGiftId;
        // Clearing first keeps handlers from earlier selections from piling up, so RefreshItemData
        // runs once when the forward tween finishes and the item changes while it is moved out.
        tTweenPosition.onFinished.Clear();
        tTweenPosition.onFinished.Add(new EventDelegate(RefreshItemData));
        tTweenPosition.PlayForward();

        // Invoke finds the method by name, so renaming PlayBackAnimation stops the return tween.
        Invoke("PlayBackAnimation", tTweenPosition.duration);
    }

    void PlayBackAnimation()
    {
        // Clearing here keeps the reverse tween from running RefreshItemData a second time.
        tTweenPosition.onFinished.Clear();
        tTweenPosition.PlayReverse();
    }

    void RefreshItemData()
    {
        RechargeActivitiesItemMetadata idata = RechargeActivitiesItemDataStore.getDataByID(mGiftId);

        mActivitiesItem.InitItem(GetModelGiftPref() ,idata);

        foreach (ActivityGiftData data in pData.mGiftList)
        {
            if (data.nGiftId == mGiftId)
            {
                GiftState state = (GiftState)data.nGiftState;
                mActivitiesItem.SetButtonState(state, true);
            }

            // Every icon shows its point when its gift has state 1, but only the selected gift
            // sets the item's button, using the raw state.
            if (mTopItemList.ContainsKey(data.nGiftId))
            {
                mTopItemList[data.nGiftId].ShowPoint(data.nGiftState == 1);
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
                mTopItemList[data.nGiftId].SetOpen(data.nGiftState == 2);
            }
        }
    }

    void Update()
    {
        if (pData == null) { return;}

        // mLeftTime is in seconds; 3725 gives 1, 2 and 5 and the text "01:02:05".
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
                // The flag is set before RefreshPanel so the expiry refresh runs once, not on
                // every frame after the timer reaches zero.
                bTimeOver = true;
                RefreshPanel();
            }

            if (mLeftTimeObj.activeSelf)
            {
                mLeftTimeObj.gameObject.SetActive(false);
            }
        }
    }
}
