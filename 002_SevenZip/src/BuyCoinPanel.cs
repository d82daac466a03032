/*
 * Gold-purchase dialog showing the buys left for the player's VIP level, the diamond price and
 * gold of the next buy, and a locally stored purchase log. Init subscribes two response events
 * once, and OnOpen plays the open tween and draws from VIPData. OnBuyCoinButton checks diamonds
 * and remaining buys before sending a request. The buy response shows a result tip, prepends to
 * the log and redraws. The log lives in PlayerPrefs under BuyCoinLog and is wiped whenever the buy
 * count is zero.
 */
using UnityEngine;

public class BuyCoinPanel : UIDialog {
    public UILabel LeftTimes;
    public UILabel DiamondNum;
    public UILabel CoinNum;
    public UILabel ResultLabel;
    public TweenScale tWeenScale;
    public UIPanel mScrollPanel;

    /// <summary>
    /// Price row for the next buy, looked up at buy count plus one; OnBuyCoinButton does nothing
    /// while it is null.
    /// </summary>
    public GoldPointMetadata mCurrentGoldPoint;
    VIPMetadata mVipMetadata;
    int mAreadyBuyTimes;

    public GameObject TransObject;

    /// <summary>
    /// 第一次初始化界面时触发，只执行一次
    /// </summary>
    /// <returns></returns>
    public override void Init()
    {
		AddEventHandler (BuyResourceEvent.OpenBuyCoinDataResponse.ToString (), RefreshPanel);
		AddEventHandler (BuyResourceEvent.BuyCoinDataResponse.ToString (), BuyCoinSuccess);
    } 

    /// <summary>
    /// 每次打开界面时触发
    /// </summary>
    /// <param name="Args"></param>
    /// <returns></returns>
    protected override void OnOpen(params object[] args)
    {
        mScrollPanel.depth = myPanel.depth + 1;
        // Clearing onFinished drops any CloseWindow callback a previous close added, which would
        // otherwise fire when this forward play ends.
        tWeenScale.onFinished.Clear();
        tWeenScale.PlayForward();

        RefreshPanel();
    }

    /// <summary>
    /// 数据更新后刷新界面，用法: AddEventHandler(BuyResourceEvent.OpenBuyCoinDataResponse.ToString(), RefreshPanel)
    /// </summary>
    /// <returns></returns>
    public void RefreshPanel(params object[] args)
    {
        VIPData data = DataManager.Instance.getData<VIPData>();
        mAreadyBuyTimes = data.vipInfo.goldHandCount;
        mVipMetadata = VIPDataStore.getVIPMetadata(data.vipInfo.vipLevel);
        int maxTimes = 0;
        if (mVipMetadata != null)
        {
            maxTimes = mVipMetadata.goldPoint;
        }
        // Example: a VIP row allowing 10 buys with 3 used shows 7/10 in green. With 0 left, or
        // with no VIP row (so a max of 0), the text is red.
        int leftTimes = maxTimes - mAreadyBuyTimes;
        LeftTimes.text = string.Format( Localization.Get("GoldHand_LeftTime"),
                Tools.ChangeColor(leftTimes + "/" + maxTimes,
                    leftTimes > 0 ? TextColor.Green : TextColor.Red));

        // At a count of 90 or more the price row is hidden and mCurrentGoldPoint is not looked up
        // again.
        if (data.vipInfo.goldHandCount >= 90)
        {
            TransObject.SetActive(false);
        }
        else
        {
            TransObject.SetActive(true);
            mCurrentGoldPoint = GoldPointDataStore.getGoldPointMetadata(data.vipInfo.goldHandCount + 1);
            DiamondNum.text = mCurrentGoldPoint.costDiamond.ToString();
            CoinNum.text = mCurrentGoldPoint.gold.ToString();
        }

        // 记录
        if (mAreadyBuyTimes == 0)
        {
            PlayerPrefs.SetString("BuyCoinLog", string.Empty);
        }
        ResultLabel.text = PlayerPrefs.GetString("BuyCoinLog");
        mScrollPanel.GetComponent<UIScrollView>().ResetPosition();
    }

    /// <summary>
    ///  购买成功后刷新界面，！！外嵌方法，请调用该回调，会自动打开提示和刷新界面
    /// </summary>
    /// <returns></returns>
    private void BuyCoinSuccess(params object[] args)
    {
        string resultText = string.Empty;
        BuyCoinData data = DataManager.Instance.getData<BuyCoinData>();
        string logText = string.Format(Localization.Get("GoldHand_GoldLog"), 
            data.CostDiamond, data.EarnGold);
        // A multiple above 1 adds the critical text to both the tip and the log line.
        if (data.Multiple > 1)
        {
            resultText = string.Format(Localization.Get("GoldHand_Crit"), data.Multiple);
            logText = logText + "," + string.Format(Localization.Get("GoldHand_Crit"), data.Multiple);
        }

        resultText += string.Format(Localization.Get("GoldHand_GainCoin"), data.EarnGold);
        UIWindowManager.Instance.OpenWindow(WindowID.DlgTipNomal, resultText);

        // New entries go on top: the line is joined to the stored log with a newline and written
        // back before the redraw.
        logText = logText + "\n" + PlayerPrefs.GetString("BuyCoinLog");
        PlayerPrefs.SetString("BuyCoinLog", logText );
        RefreshPanel();
    }


    #region 点击事件
    public void OnCloseButton()
    {
        tWeenScale.onFinished.Add(new EventDelegate(CloseWindow));
        tWeenScale.PlayReverse();
    }

    public void OnBuyCoinButton() { 
        PlayerDetailData player = DataManager.Instance.getData<PlayerDetailData>();
        if (mCurrentGoldPoint == null)
            return;
        // Diamonds are checked first, and a shortfall opens the VIP system window on page 1. The
        // VIP buy limit comes next, and reaching it opens a yes/no dialog; only after both does
        // the request go out.
        if (player.diamond < mCurrentGoldPoint.costDiamond)
        {
            UIWindowManager.Instance.OpenWindow(WindowID.VipSystem, 1); //打开钻石购买界面
        }
        else
        {
            if (mAreadyBuyTimes >= mVipMetadata.goldPoint)
            {
                DlgYesNoUIData data = new DlgYesNoUIData(OnNotEnoughTimeDlg, Localization.Get("NotEnoughBuyCoinTime"), 
                    Localization.Get("NotEnoughBuyCoinTimeTips"), DlgYesNoType.YesNo, Localization.Get("LookVIP"), 
                    string.Empty , true);
                UIWindowManager.Instance.OpenWindow(WindowID.DlgTipYesNo, data);
            }
            else
            {
                BuyCoinData.RequestBuyCoinData();
            }
        }
    }

    private void OnNotEnoughDiamondDlg(int result)
    {
        if (result == 1)
        {
            UIWindowManager.Instance.OpenWindow(WindowID.VipSystem, 1); //打开钻石购买界面
        }
    }

    private void OnNotEnoughTimeDlg(int result)
    {
        if (result == 1)
        {
            UIWindowManager.Instance.OpenWindow(WindowID.VipSystem, 0); //打开VIP特权界面
        }
    }
    #endregion
}
