/*
 * Shows a first daily recharge activity: top gift icons built from the new metadata, one detailed
 * item for the selected gift, the localized advert image and a countdown. RefreshPanel reloads
 * pData, selects the first gift, updates the item and icons, and then calls Update to redraw the
 * countdown at once. Picking an icon moves the item out with a tween, swaps its content when the
 * tween ends and moves it back after the tween's duration.
 */
using System.Collections.Generic;
using UnityEngine;

public class UICommonFirstDailyRechargePanel : UIActivitiesRefreshPanel
{
    public GameObject mLeftTimeObj;
    public UILabel mLeftTimeText;



    public TweenPosition tTweenPosition;
    public UITexture AdvertiseTexture;

    int mGiftId;

    int mLeftTime;
    bool bTimeOver;

    CommonFirstDailyRechargeData pData;

    public UIGrid mTopGrid;
    public RechargeActivitiesItem mActivitiesItem;

    /// <summary>
    /// Keyed by gift id, so duplicates in the metadata give a single icon.
    /// </summary>
    Dictionary<int, ActivitiesTopGiftItem> mTopItemList = new Dictionary<int, ActivitiesTopGiftItem>();

    public UICommonFirstDailyRechargePanel() : base()
    {

    }
    public override void InitPanel(int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd)
    {
        base.InitPanel(pActivityID, pParentPanelDepth, pParentWnd);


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

            string imageID = data.imagesId + "_" + ((int)GameCore.singleTon().mCurrentLanguage).ToString();
            Texture mImageTexture = ResourceLoader.loadActivityCommonTexture(imageID);
            if (mImageTexture != null)
            {
                AdvertiseTexture.mainTexture = mImageTexture;
                AdvertiseTexture.MakePixelPerfect();
            }
        }

        // Repositions the grid after the icons are added so they are laid out.
        mTopGrid.Reposition();
        RefreshPanel();
    }

    public override void RefreshPanel()
    {
        pData = ActivitiesInfoData.GetActiviesData(mActivityID) as CommonFirstDailyRechargeData;

        
        if (pData != null && pData.mGiftList.Count > 0)
        {
            // The selection resets to the first gift on each refresh; an empty mGiftList leaves
            // the panel as it is.
            mGiftId = pData.mGiftList[0].nGiftId;
            RefreshItemData();

            //特殊处理Top Icon的状态
            RefreshTopIconState();
        }

        // Calling Update here draws the countdown immediately rather than waiting for the next
        // frame.
        Update();
    }

    void OnTopSelect(int pGiftId)
    {
        mGiftId = pGiftId;
        tTweenPosition.onFinished.Clear();
        // Clearing first means only this selection's RefreshItemData runs when the forward tween
        // ends.
        tTweenPosition.onFinished.Add(new EventDelegate(RefreshItemData));
        tTweenPosition.PlayForward();

        // Invoke calls the method by name, so PlayBackAnimation must keep that name.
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
                // A state of 0 is shown as GiftState value 5; other values pass through unchanged.
                GiftState state = (GiftState)((data.nGiftState == 0) ? 5 : data.nGiftState);
                mActivitiesItem.SetButtonState(state, true);
            }

            if (mTopItemList.ContainsKey(data.nGiftId))
            {
                // Icons show a point for state 1 whatever the selection; the later loop marks only
                // the selected id.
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
                // An icon is set open only when its gift's state is 2.
                mTopItemList[data.nGiftId].SetOpen(data.nGiftState == 2);
            }
        }
    }

    void Update()
    {
        if (pData == null) { return;}
        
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
                // The flag is set before RefreshPanel, whose own call to Update then finds it true
                // and does not refresh again. Expiry therefore causes one refresh and no loop.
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

    void PlayBackAnimation()
    {
        // Clearing the handlers keeps the reverse tween from calling RefreshItemData again.
        tTweenPosition.onFinished.Clear();
        tTweenPosition.PlayReverse();
    }
}
