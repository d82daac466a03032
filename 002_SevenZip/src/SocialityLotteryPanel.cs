/*
 * Runs a spinning lottery over the slot objects in items, timed for 14 slots. OnStartLotteryButton
 * checks the remaining count and contribute locally before sending a request. UseLotteryHandle
 * reacts to the reply: it sets the target slot, deducts the cost locally and starts the spin.
 * Update then steps a highlight around the slots, with two fast laps followed by slower steps,
 * until it stops on the target and opens the reward dialog with the reply's mEarnList. OnOpen
 * builds gift icons for the table rows whose guildLv equals the current lotteryID and reuses them
 * on later opens.
 */
using UnityEngine;
using System.Collections.Generic;

public class SocialityLotteryPanel : UIWindow {

    public GameObject[] items;
    public GameObject mItemSelectObj;
    public GameObject Lotterying;
    public GameObject Lotteried;
    public TweenAlpha mTweenAlpha1;
    public TweenRotation mTweenRotation2;
    public TweenAlpha mTweenAlpha2;
    public GameObject ColliderObj;
    public UILabel mComsume;
    public UILabel mLeftTimes;
    public UISprite WordSprite1;
    public UISprite WordSprite2;
    public UILabel mContributeValue;
    float mMaxSpeedL = 0.5f;
    /// <summary>
    /// Seconds per step during the fast laps. mMaxSpeedL is both the interval reached at the end of
    /// the slowdown and the pause before rewards are shown.
    /// </summary>
    float mMaxSpeed = 0.05f;
    float mSpeed = 0;
    float mSlowSpeed = 0;
    private int mPrepareItemCnt = 0;
    int nQuickCircleCnt = 0;
    bool bIsGotoDestPostion = false;
    float mCurrentTime = 0;
    int mCurrentSelectIndex = 0;     //从0开始
    int mDestSelectIndex = 0;
    bool bIsLottery = false;

    GameObject pGiftPrefab = null;

    int nLottryId = 0;
    private SocialityInfoData mInfoData;
    List<RechargeActivitiesGift> mGiftList;
    void Awake()
    {
        nLottryId = 0;
        mGiftList = new List<RechargeActivitiesGift>();
        // (0.5 - 0.05) / 14 ≈ 0.032 s is added after each of the 14 slowed steps, so the interval
        // grows from 0.05 s to 0.5 s by the time the highlight lands.
        mSlowSpeed = (mMaxSpeedL - mMaxSpeed) / 14;
        // The loaded prefab is deactivated, and each clone is activated explicitly when it is
        // created.
        pGiftPrefab = Resources.Load("UIs/RechargeActivities/RechargeActivitiesGift") as GameObject;
        pGiftPrefab.SetActive(false);

        WordSprite1.MakePixelPerfect();
        WordSprite2.MakePixelPerfect();
    }

    void Update()
    {
        if (bIsLottery)
        {
            mCurrentTime += Time.deltaTime;
            if (!bIsGotoDestPostion)
            {
                // Steps once every mSpeed seconds and keeps the extra time. For example, 0.07 s
                // accumulated against 0.05 s leaves 0.02 s toward the next step.
                if (mCurrentTime > mSpeed)
                {
                    mCurrentTime -= mSpeed;

                    mCurrentSelectIndex += 1;
                    if (mCurrentSelectIndex >= items.Length)
                        mCurrentSelectIndex = 0;
                    mItemSelectObj.transform.localPosition = items[mCurrentSelectIndex].transform.localPosition;
                    // While quick steps remain, the speed stays constant. Once they run out, every
                    // step slows down, and the first time the highlight lands on the target index
                    // the spin is marked as arrived.
                    if (nQuickCircleCnt > 0)
                    {
                        nQuickCircleCnt -= 1;
                    }
                    else
                    {
                        if (mCurrentSelectIndex == mDestSelectIndex)
                        {
                            bIsGotoDestPostion = true; 
                        }
                        mSpeed += mSlowSpeed;
                    }
                }
            }
            else
            {
                // After landing, the highlight waits until more than mMaxSpeedL seconds have built
                // up, then stops the spin and shows the rewards.
                if (mCurrentTime > mMaxSpeedL)
                {
                    bIsLottery = false;
                    AnimatioinOver();
                }
            }
        }
    }

    void OnEnable()
    {
        AddEventHandler(SocialityEvent.SocialityLotteryRequest.ToString(), UseLotteryHandle);
    }

    void OnDisable()
    {
        RemoveEventHandler(SocialityEvent.SocialityLotteryRequest.ToString(), UseLotteryHandle);
    }

    void StartPlay()
    {
        bIsLottery = true;
        bIsGotoDestPostion = false;
        mSpeed = mMaxSpeed;

        // Forward distance to the target, wrapped to 14 slots. From index 10 to index 3, the
        // distance is -7 + 14 = 7, which gives 28 + 7 = 35 quick steps. Those steps end on the
        // target, and the slowed phase then runs exactly one more lap of 14 steps.
        int distance = mDestSelectIndex - mCurrentSelectIndex;
        if (distance < 0)
            distance += 14;
        nQuickCircleCnt = 2 * 14 + distance;

        // ColliderObj and the Lotterying view stay active from here until AnimatioinOver swaps in
        // the Lotteried view.
        ColliderObj.SetActive(true);
        Lotterying.SetActive(true);
        Lotteried.SetActive(false);
        mTweenAlpha1.ResetToBeginning();
        mTweenRotation2.ResetToBeginning();
        mTweenAlpha2.ResetToBeginning();

        mTweenAlpha1.PlayForward();
        mTweenRotation2.PlayForward();
        mTweenAlpha2.PlayForward();
    }

    void AnimatioinOver()
    {
        ColliderObj.SetActive(false);
        Lotterying.SetActive(false);
        Lotteried.SetActive(true);

        var data = Singleton<DataManager>.Instance.getData<SocialityLotteryData>();
        //协议返的结果
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward, RewardDataType.ResourceData, data.mEarnList);
    }

    public void OnStartLotteryButton()
    {
        // Both checks use the cached SocialityInfoData passed in on open, so no request is sent
        // when the count or the contribute is short locally.
        if (mInfoData.lotteryCount >= mInfoData.pUpgradeData.maxLotteryTime)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("NoLotteryCnt")); 
            return;
        }
        if(mInfoData.contribute<mInfoData.pUpgradeData.lotteryCost)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("NoEnoughContribute"));
            return;
        }
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        SocialityLotteryData.RequestLottery();
    }

    private void UseLotteryHandle(params object[] paras)
    {
        var data = Singleton<DataManager>.Instance.getData<SocialityLotteryData>();
        // The server's lotteryId is 1-based, while slot indices start at 0.
        mDestSelectIndex = data.lotteryId - 1;
        mInfoData.lotteryCount = data.lotteryCount;
        // lotteryCount comes from the reply, but contribute is reduced locally by one lotteryCost.
        mInfoData.contribute -= mInfoData.pUpgradeData.lotteryCost;
        RefreshTips();
        StartPlay();
    }

    protected override void OnOpen(params object[] args)
    {
        ColliderObj.SetActive(false);
        // args[0] must be the SocialityInfoData. Every later check and label reads it.
        mInfoData = args[0] as SocialityInfoData;
        var UpgradeData = mInfoData.pUpgradeData;
        // The gift icons are rebuilt only when lotteryID differs from the last one built.
        // nLottryId starts at 0 in Awake, so the first open always builds them.
        if (UpgradeData != null && nLottryId != UpgradeData.lotteryID)
        {
            nLottryId = UpgradeData.lotteryID;

            SocialityLotteryDataStore pDataStore = Singleton<DataManager>.Instance.getDataStore<SocialityLotteryDataStore>();
            if (pDataStore != null)
            {
                List<SocialityLotteryMetadata> LotteryDataList = pDataStore.getAll();
                List<SocialityLotteryMetadata> LotteryTableDataList = new List<SocialityLotteryMetadata>();

                if (LotteryDataList != null)
                {
                    foreach (var itemData in LotteryDataList)
                    {
                        if (itemData.guildLv != nLottryId)
                            continue;
                        LotteryTableDataList.Add(itemData);
                    }

                    for (int ix = 0; ix < LotteryTableDataList.Count; ++ix)
                    {
                        if (ix < mGiftList.Count)
                        {
                            // A reused gift is re-initialised in place and keeps the slot it was
                            // parented to when it was created.
                            var pGift = mGiftList[ix];
                            pGift.gameObject.SetActive(true);

                            pGift.InitGiftByResourceData(ResourceData.FromString(LotteryTableDataList[ix].resource));
                            continue;
                        }

                        // A new gift is parented to the slot given by the row's 1-based lotteryId
                        // and scaled to 0.7.
                        GameObject pGo = NGUITools.AddChild(items[LotteryTableDataList[ix].lotteryId - 1], pGiftPrefab);
                        pGo.SetActive(true);
                        pGo.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                        RechargeActivitiesGift pConstantlyGiftInstance = pGo.GetComponent<RechargeActivitiesGift>();
                        pConstantlyGiftInstance.InitGiftByResourceData(ResourceData.FromString(LotteryTableDataList[ix].resource));

                        mGiftList.Add(pConstantlyGiftInstance);
                    }
                }
            }
        }

        RefreshTips();
    }

    public void OnClickClose()
    {
        OnCloseWindow();
    }

    /// <summary>
    /// 关闭窗口
    /// </summary>
    private void OnCloseWindow()
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.SocialityLottery);
    }

    //提示
    void RefreshTips()
    {
        //花费刷新
        string con = string.Empty;
        // When contribute is short of the cost, it is wrapped in NGUI red colour markup. For
        // example, 30 against a cost of 50 shows "[FF0000]30[-]/50".
        if (mInfoData.contribute < mInfoData.pUpgradeData.lotteryCost)
            con = string.Format("[FF0000]{0}[-]/{1}", mInfoData.contribute, mInfoData.pUpgradeData.lotteryCost);
        else
            con = mInfoData.contribute.ToString() + "/" + mInfoData.pUpgradeData.lotteryCost.ToString();
        mComsume.text = string.Format(Localization.Get("SociatyConsumeAttribute"), con);
        //贡献，次数刷新
        mContributeValue.text = mInfoData.contribute.ToString();
        // A negative remaining count is shown as 0.
        var leftValue = mInfoData.pUpgradeData.maxLotteryTime - mInfoData.lotteryCount;
        if (leftValue <= 0)
            mLeftTimes.text = string.Format(Localization.Get("DayLeftCountFormat"), 0, mInfoData.pUpgradeData.maxLotteryTime);
        else
            mLeftTimes.text = string.Format(Localization.Get("DayLeftCountFormat"), leftValue, mInfoData.pUpgradeData.maxLotteryTime);
    }
}
