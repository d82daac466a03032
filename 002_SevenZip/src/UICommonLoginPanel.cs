/*
 * Shows a login activity with a single gift item, a localized advert image and a countdown.
 * RefreshPanel reads the server gift list and picks which gift to display. RefreshItemData then
 * rebuilds the item and sets its button from that gift's state. Update redraws the countdown each
 * frame and refreshes the panel once when it reaches zero.
 */
using UnityEngine;

public class UICommonLoginPanel : UIActivitiesRefreshPanel
{
    public GameObject mLeftTimeObj;
    public UILabel mLeftTimeText;
    public UILabel mActivityDesc;
    public RechargeActivitiesItem mActivitiesItem;
    public TweenPosition tTweenPosition;
    public UITexture AdvertiseTexture;

    bool bTimeOver;
    int mGiftId;

    ActivityGiftData mCurrentGiftData;

    CommonLoginData pData;

    public UICommonLoginPanel()
        : base()
    {
    }

    public override void InitPanel(int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd)
    {
        base.InitPanel(pActivityID, pParentPanelDepth, pParentWnd);


        // Only activity ids of 20 or more read the new metadata store. The item shows its first
        // content entry until RefreshItemData replaces it.
        if (pActivityID >= 20)
        {
            //活动里只有一个礼包
            RechargeActivitiesNewMetadata cdata = RechargeActivitiesNewDataStore.getDataByID(pActivityID);
            RechargeActivitiesItemMetadata citemdata = RechargeActivitiesItemDataStore.getDataByID(cdata.activitiesContent[0]);

            if (citemdata != null)
            {
                mActivitiesItem.InitItem(GetModelGiftPref() ,citemdata);
            }

            string imageID = cdata.imagesId + "_" + ((int)GameCore.singleTon().mCurrentLanguage).ToString();
            Texture mImageTexture = ResourceLoader.loadActivityCommonTexture(imageID);
            if (mImageTexture != null)
            {
                AdvertiseTexture.mainTexture = mImageTexture;
                AdvertiseTexture.MakePixelPerfect();
            }
        }
        RefreshPanel();
    }

    public override void RefreshPanel()
    {
        pData = ActivitiesInfoData.GetActiviesData(mActivityID) as CommonLoginData;

            // Walks the gifts in order and stops at the first with state 1 or 0; a state-2 gift is
            // picked only when it is the last one. For example, states 2, 2, 1 pick the third
            // gift, and states 2, 2, 2 also pick the third. An empty list leaves mGiftId from the
            // previous call.
            for (int i = 0; i < pData.mGiftList.Count; i++)
            {
                ActivityGiftData data = pData.mGiftList[i];
                if (data.nGiftState == 2)
                {
                    if (i == (pData.mGiftList.Count - 1))
                    {
                        mGiftId = data.nGiftId;
                        break;
                    }
                }
                else
                {
                    if (data.nGiftState == 1)
                    {
                        mGiftId = data.nGiftId;
                        break;
                    }
                    else
                        if (data.nGiftState == 0)
                        {
                            mGiftId = data.nGiftId;
                            break;
                        }

                    // Gifts with a state other than 0, 1 or 2 only update the time text before the
                    // loop moves on.
                    mLeftTimeText.text = Tools.AddTimeZone(UsefulMath.getTime(pData.mLeftTime * 1000));
                }
            }

        

        RefreshItemData();
    }

    void OnTopSelect(int pGiftId)
    {
        // The tween swaps the item's content when the forward move ends. PlayBackAnimation, called
        // by name after the tween's duration, moves it back with no handler attached.
        mGiftId = pGiftId;
        tTweenPosition.onFinished.Clear();
        tTweenPosition.onFinished.Add(new EventDelegate(RefreshItemData));
        tTweenPosition.PlayForward();

        Invoke("PlayBackAnimation", tTweenPosition.duration);
    }

    void RefreshItemData()
    {
        RechargeActivitiesItemMetadata idata = RechargeActivitiesItemDataStore.getDataByID(mGiftId);

        mActivitiesItem.InitItem(GetModelGiftPref() ,idata);

        if (pData.mGiftList.Count > 0)
        {
            // The button state comes from the gift picked as mGiftId, or from the first gift in
            // the list if none matches.
            mCurrentGiftData = pData.mGiftList[0];
            for (int i = 0; i < pData.mGiftList.Count; i++)
            {
                if (pData.mGiftList[i].nGiftId == mGiftId)
                {
                    mCurrentGiftData = pData.mGiftList[i];
                    break;
                }
            }

            mActivitiesItem.SetButtonState((GiftState)mCurrentGiftData.nGiftState, true);
        }
        
    }

    void PlayBackAnimation()
    {
        tTweenPosition.onFinished.Clear();
        tTweenPosition.PlayReverse();
    }

    void Update()
    {
        if (pData == null) { return;}
        // mLeftTime counts seconds; 59 gives 0, 0 and 59, shown as "00:00:59".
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
                bTimeOver = true;
                // bTimeOver is set first, so reaching zero refreshes the panel once rather than
                // every frame.
                RefreshPanel();
            }

            if (mLeftTimeObj.activeSelf)
            {
                mLeftTimeObj.SetActive(false);
            }
        }
    }
}
