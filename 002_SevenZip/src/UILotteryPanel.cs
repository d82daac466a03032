/*
 * Runs a lottery wheel. Gift icons from RechargeLotteryDataStore are placed on the ring slots, and
 * a button sends the draw request. The server response sets the target slot and starts a highlight
 * that Update steps around the ring. The highlight first takes a set number of fast steps, then
 * slows by a fixed amount per step until it lands on the target. After a pause it refreshes the
 * panel and opens the reward dialog. RefreshPanel fills the remaining-count tips and the player
 * and server record labels from ActivityLotteryData, and the response handler is registered only
 * while the component is enabled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 抽奖
/// </summary>
public class UILotteryPanel : UIActivitiesRefreshPanel {
    public UIPanel ColliderPanel;
    /// <summary>
    /// Ring slots, indexed from 0. lotteryId n is placed on items[n - 1], and the highlight walks
    /// the slots in array order.
    /// </summary>
    public GameObject[] items;
    public GameObject mItemSelectObj;
    public UIScrollView view1;
    public UIScrollView view2;
    public UILabel MyRecordLabel;
    public UILabel LogRecordLabel;

    public GameObject Lotterying;
    public GameObject Lotteried;
    public TweenAlpha mTweenAlpha1;
    public TweenRotation mTweenRotation2;
    public TweenAlpha mTweenAlpha2;
    public UIButton mLotteryBtn;
    public UILabel TipsLabel1;
    public UILabel TipsLabel2;
    public UISprite Advitiese1; 
    public UISprite Advitiese2; 
    public UISprite Advitiese3;  
    /// <summary>
    /// 存储礼品Icon用
    /// </summary>
    private Dictionary<int, GameObject> mInstanceList = new Dictionary<int, GameObject>();

    #region 动画部分
    /// <summary>
    /// Seconds per highlight step. StartPlay resets it to mMaxSpeed, and each slow-phase step adds
    /// mSlowSpeed.
    /// </summary>
    private float mSpeed = 0;
    /// <summary>
    /// The slowest step interval, also used as the pause after landing before AnimatioinOver runs.
    /// </summary>
    private float mMaxSpeedL = 0.5f;
    /// <summary>
    /// The fastest step interval, used for the whole quick phase.
    /// </summary>
    private float mMaxSpeed = 0.05f;
    private float mSlowSpeed = 0;
    private int mPrepareItemCnt = 0;
	
	/// <summary>
	/// Steps still to take at full speed before slowing begins.
	/// </summary>
	private int nQuickCircleCnt = 0;
	/// <summary>
	/// Set when the highlight lands on mDestSelectIndex during the slow phase; from then on Update
	/// only waits.
	/// </summary>
	private bool bIsGotoDestPostion = false;
	/// <summary>
	/// Time gathered since the last step. Leftover time carries over rather than being reset.
	/// </summary>
	private float mCurrentTime = 0.0f;
	private int mCurrentSelectIndex = 0;
	private int mDestSelectIndex = 0;
	
	/// <summary>
	/// True while the wheel animation runs; Update does nothing otherwise.
	/// </summary>
	private bool bIsLottery = false;
    #endregion
    public override void InitPanel(int pActivityID, int pParentPanelDepth, RechargeActivitiesPanel pParentWnd) {
        base.InitPanel(pActivityID, pParentPanelDepth, pParentWnd);
        
        // Over 14 slow steps this raises the interval from 0.05 to exactly 0.5: (0.5 - 0.05) / 14
        // ≈ 0.032 per step.
        mSlowSpeed = (mMaxSpeedL - mMaxSpeed) / 14;

        //添加礼品Item
        RechargeLotteryDataStore tRechargeLotteryDataStore =
                Singleton<DataManager>.Instance.getDataStore<RechargeLotteryDataStore>();
        if (tRechargeLotteryDataStore != null) {
            List<RechargeLotteryMetadata> tJackpotsMetadataList = tRechargeLotteryDataStore.getAll();
            if (tJackpotsMetadataList != null) {
                GameObject giftPrefab = GetGiftPrefabObj();
                foreach (RechargeLotteryMetadata tJackpotsData in tJackpotsMetadataList) {
                    // Keyed by lotteryId, so calling InitPanel again does not add a second icon to
                    // a slot.
                    if (!mInstanceList.ContainsKey(tJackpotsData.lotteryId)) {
                        GameObject tItemObj = NGUITools.AddChild(items[tJackpotsData.lotteryId - 1], giftPrefab);
                        tItemObj.SetActive(true);
                        tItemObj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                        RechargeActivitiesGift tItem = tItemObj.GetComponent<RechargeActivitiesGift>();
                        tItem.InitGiftByResourceData(ResourceData.FromString(tJackpotsData.resource));
                        mInstanceList.Add(tJackpotsData.lotteryId, tItemObj);
                    }
                }
            }
        }

        // Placed six depth levels above the parent panel. It is shown only from StartPlay until
        // the next RefreshPanel or AnimatioinOver.
        ColliderPanel.depth = pParentPanelDepth + 6;
        Advitiese1.MakePixelPerfect();
        Advitiese2.MakePixelPerfect();
        Advitiese3.MakePixelPerfect();
        RefreshPanel();
    }

    public override void RefreshPanel() {
        base.RefreshPanel();
        ColliderPanel.gameObject.SetActive(false);
        //剩余抽卡次数
        ActivityLotteryData tLotteryData = ActivitiesInfoData.GetActiviesData(mActivityID) as ActivityLotteryData;
        // The button stays usable only while the activity reports draws left (nCount above 0).
        mLotteryBtn.isEnabled = tLotteryData.nCount > 0 ? true : false;
        
        int tLotteryCount = BagData.GetItemCount(20000387);
        TipsLabel1.text = string.Format(Localization.Get("LotteryCount1"));
        TipsLabel2.text = string.Format(Localization.Get("LotteryCount2"), tLotteryCount.ToString().ChangeColor(TextColor.Green));
        
        string tPlayerRecordSstr = string.Empty;
        // Player records are read from last to first, so the last list entry ends up on the top
        // line. Server records below keep list order, and TrimEnd drops the final newline.
        for (int i = tLotteryData.mPlayerRecordList.Count - 1; i >= 0; i--) { tPlayerRecordSstr = tPlayerRecordSstr + tLotteryData.mPlayerRecordList[i].content + "\n"; }
        MyRecordLabel.text = tPlayerRecordSstr.TrimEnd();
        string tWorldRecordStr = string.Empty;
        for (int i = 0; i < tLotteryData.mServerRecordList.Count; i++) { tWorldRecordStr = tWorldRecordStr + tLotteryData.mServerRecordList[i].content + "\n"; }
        LogRecordLabel.text = tWorldRecordStr.TrimEnd();
    }
	
    void Update()
    {
        if (bIsLottery)
        {
            mCurrentTime += Time.deltaTime;

            if( !bIsGotoDestPostion )
            {
                // One step per elapsed interval. Subtracting instead of zeroing keeps the
                // overshoot for the next step.
                if (mCurrentTime > mSpeed)
                {
                    mCurrentTime = mCurrentTime - mSpeed;
                    mCurrentSelectIndex++;
                    if (mCurrentSelectIndex >= items.Length)
                    {
                        mCurrentSelectIndex = 0;
                    }
                    mItemSelectObj.transform.localPosition = items[mCurrentSelectIndex].transform.localPosition;

					// During the quick phase the speed stays constant. Once the count reaches 0,
					// every step adds mSlowSpeed and the landing check begins.
					if( nQuickCircleCnt > 0 )
					{
						nQuickCircleCnt--;
					}
					else
					{
						if( mCurrentSelectIndex == mDestSelectIndex )
						{
							bIsGotoDestPostion = true;
						}
						mSpeed = mSpeed + mSlowSpeed;
					}
                }

            }
            else
            {
                // After landing, waits until the gathered time exceeds mMaxSpeedL before
                // finishing.
                if (mCurrentTime > mMaxSpeedL)
                {
                    bIsLottery = false;

                    AnimatioinOver();
                }
            }
        }
    }

    /// <summary>
    /// Pairs with OnDisable, so the response is handled only while the panel is enabled.
    /// </summary>
    private void OnEnable() {
        AddEventHandler(RechargeActivitiesEvent.RechargeLotteryResponse.ToString(), UseLotteryHandle);
    }

    private void OnDisable() {
        RemoveEventHandler(RechargeActivitiesEvent.RechargeLotteryResponse.ToString(), UseLotteryHandle);
    }

    /// <summary>
    /// 开始转圈
    /// </summary>
    void StartPlay() {
        bIsLottery = true;
        bIsGotoDestPostion = false;
        mSpeed = mMaxSpeed;
		// Forward distance around a 14-slot ring: for example, current 10 and target 3 give -7 +
		// 14 = 7.
		int DistanceIndex = mDestSelectIndex - mCurrentSelectIndex;
		if( DistanceIndex < 0 )
		{
			DistanceIndex += 14;
		}
		// Trace with 14 items: 28 quick steps are two full turns, and adding the distance ends the
		// quick phase on the target. The next step moves past it, and the slow phase takes 14 more
		// steps to come back round, each adding mSlowSpeed. A distance of 7 gives 35 quick steps.
		nQuickCircleCnt = 4 * 7 + DistanceIndex;
		//抽卡过程中，禁止操作面板
        mLotteryBtn.isEnabled = false;
        ColliderPanel.gameObject.SetActive(true);
        Lotterying.SetActive(true);
        Lotteried.SetActive(false);
        mTweenAlpha1.ResetToBeginning();
        mTweenRotation2.ResetToBeginning();
        mTweenAlpha2.ResetToBeginning();
        //正式开始时间
        mTweenAlpha1.PlayForward();
        mTweenRotation2.PlayForward();
        mTweenAlpha2.PlayForward();
    }

    /// <summary>
    /// Called once the wheel stops. It refreshes counts and records, swaps the spinning and
    /// finished visuals, and shows the earned list from ActivitiesUseLotteryData in the reward
    /// dialog.
    /// </summary>
    void AnimatioinOver() {
        RefreshPanel();
        ColliderPanel.gameObject.SetActive(false);
        Lotterying.SetActive(false);
        Lotteried.SetActive(true);
        
        ActivitiesUseLotteryData tActivitiesUseLotteryData =
                Singleton<DataManager>.Instance.getData<ActivitiesUseLotteryData>();
        ActivityLotteryData tLotteryData =
                tActivitiesUseLotteryData.mActiviityData as ActivityLotteryData;
        
        //剩余抽卡次数
        int tLotteryCount = BagData.GetItemCount(20000387);
        TipsLabel1.text = string.Format(Localization.Get("LotteryCount1"));
        TipsLabel2.text = string.Format(Localization.Get("LotteryCount2"), tLotteryCount.ToString().ChangeColor(TextColor.Green));
        
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgGetReward, new object[]{RewardDataType.ResourceData, tActivitiesUseLotteryData.mEarnList});
    }
    
    /// <summary>
    /// 抽卡
    /// </summary>
    public void OnStartLotteryButton() {
        // The wait dialog stays open until UseLotteryHandle closes it when the response arrives.
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
        ActivitiesUseLotteryData.RequestActivitiesData();
    }

    /// <summary>
    /// 服务器反馈抽奖信息
    /// </summary>
    /// <param name="paras"></param>
    private void UseLotteryHandle(params object[] paras) {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);

        // nLotteryId is 1-based like lotteryId, so subtracting 1 gives the ring index used as the
        // target.
        ActivitiesUseLotteryData tActivitiesUseLotteryData =
                Singleton<DataManager>.Instance.getData<ActivitiesUseLotteryData>();
		//请求目标转轮位置
		mDestSelectIndex = tActivitiesUseLotteryData.nLotteryId - 1;
        StartPlay();
    }
}
