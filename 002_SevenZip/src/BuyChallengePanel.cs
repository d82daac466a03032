/*
 * Shows the price and remaining quota for buying extra challenge attempts, checks diamonds and the
 * VIP purchase limit when the buy button is pressed, and sends the purchase request. The window
 * scales in on open and scales back out before closing. The purchase response event closes it the
 * same way as the close button.
 */
using UnityEngine;

public class BuyChallengePanel : UIWindow
{
    public UILabel ContentLabel;
    public TweenScale mTweenScale;

    private BuyChallengeMetadata mBuyChallengeMetaData;
    private VIPMetadata mVipMetadata;
    /// <summary>
    /// Number of purchases already made, read on open; it selects the next price row and is
    /// compared with the VIP limit.
    /// </summary>
    private int buyChallengeTime;

    public override void Init()
    {
        AddEventHandler(CompeteEvent.BuyChallengeDataRespose.ToString(), BuyChallengeHandle);
    }

    protected override void OnOpen(params object[] args)
    {
        // OnCloseButton adds CloseWindow to onFinished, so without this clear a reopened window
        // would close itself as soon as the forward scale finished.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();

        PlayerCompeteData CompeteData = Singleton<DataManager>.Instance.getData<PlayerCompeteData>();
        buyChallengeTime = CompeteData.buyChallengeTimes;

        // Rows are keyed by purchase ordinal, so the price shown is for the next purchase: with 2
        // already bought, row 3 is used.
        mBuyChallengeMetaData = BuyChallengeDataStore.getDataByID(buyChallengeTime + 1);

        VIPData vipData = Singleton<DataManager>.Instance.getData<VIPData>();
        mVipMetadata = VIPDataStore.getVIPMetadata(vipData.vipInfo.vipLevel);

        int havetimes = buyChallengeTime;
        // Purchases left at the current VIP level, e.g. a limit of 5 with 2 bought gives 3.
        int canBuyTimes = mVipMetadata.buyChallengeNumber - buyChallengeTime;

        ContentLabel.text = string.Format(Localization.Get("BuyChallengeTips"),
                                          mBuyChallengeMetaData.costDiamond, mBuyChallengeMetaData.getChallengeAmount, havetimes, canBuyTimes);
    }

    protected override void OnClose()
    {
    }

    public void OnCloseButton()
    {
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }

    public void OnBuyButton()
    {
        PlayerDetailData detail = Singleton<DataManager>.Instance.getData<PlayerDetailData>();
        // Diamonds are checked before the purchase limit, so a player short on both sees only the
        // diamond dialog.
        if (detail.diamond < mBuyChallengeMetaData.costDiamond)
        {
            DlgYesNoUIData yesnoData = new DlgYesNoUIData(OnNotEnoughDiamondDlg, Localization.Get("NotEnoughDiamond"),
                                                            Localization.Get("NotEnoughDiamondTips"), DlgYesNoType.YesNo);
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, yesnoData);
        }
        else
        {
            if (buyChallengeTime >= mVipMetadata.buyChallengeNumber)
            {
                DlgYesNoUIData yesnoData = new DlgYesNoUIData(OnNotEnoughTimeDlg, Localization.Get("NotEnoughBuyChallengeTime"),
                                                               Localization.Get("NotEnoughBuyChallengeTimeTips"), DlgYesNoType.YesNo, Localization.Get("LookVIP"));
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, yesnoData);
            }
            else
            {
                //calling network
                BuyChallengeData.RequestBuyChallengeData();
            }
        }
    }

    /// <summary>
    /// Runs on the purchase response; the close is animated through OnCloseButton.
    /// </summary>
    private void BuyChallengeHandle(params object[] args)
    {
        OnCloseButton();
    }

    private void OnNotEnoughDiamondDlg(int result)
    {
        if (1 == result)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, 1);
        }
    }

    private void OnNotEnoughTimeDlg(int result)
    {
        if (1 == result)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem,0);
        }
    }
}
