/*
 * Stamina-purchase dialog. Init subscribes the open and buy responses once, OnOpen plays the open
 * tween and draws, and a successful buy simply closes the dialog. The price and amount come from
 * EnergyBuyDataStore at purchase count plus one. When no row exists there, the text says the buys
 * are used up and the OK button is disabled. Update rewrites the recovery line every frame from
 * PlayerDetailData's leftRecoverTime, or shows a full notice.
 */
using UnityEngine;

public class BuyEnergyPanel : UIDialog {
    /// <summary>
    /// 第一次初始化界面时触发，只执行一次
    /// </summary>
    /// <returns></returns>
    public override void Init()
    {
        AddEventHandler(BuyResourceEvent.OpenBuyEnergyDataResponse.ToString(), RefreshPanel);
        AddEventHandler(BuyResourceEvent.BuyEnergyDataResponse.ToString(), BuyEnergySuccess);
    }
 
    public UILabel ContentLabel;
    public UILabel TimeCountLabel;

    public TweenScale mTweenScale;
    
    /// <summary>
    /// Row for the next purchase; it is null when the table has no row for that count, and
    /// OnOkButton then returns at once.
    /// </summary>
    EnergyBuyMetadata mEnergyBuyMetadata;
    VIPMetadata mVipMetadata;
    int mAreadyBuyTime;

    public UIButton OKButton;

    /// <summary>
    /// 每次打开界面时触发
    /// </summary>
    /// <param name="Args"></param>
    /// <returns></returns>
    protected  override void OnOpen(params object[] args)
    {
        // Clearing first stops a CloseWindow callback from an earlier close from firing when the
        // open tween ends.
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();

        RefreshPanel();
    }

    /// <summary>
    /// 数据更新后刷新界面，用法: AddEventHandler(BuyResourceEvent.OpenBuyEnergyDataResponse.ToString(), RefreshPanel)
    /// </summary>
    /// <returns></returns>
	void RefreshPanel(params object[] args)
    {
        VIPData data = DataManager.Instance.getData<VIPData>();
        mVipMetadata = VIPDataStore.getVIPMetadata(data.vipInfo.vipLevel);
        mEnergyBuyMetadata = EnergyBuyDataStore.getEnergyBuyMetadata(data.vipInfo.buyTiLiCount + 1);

        int costDiamond = 0;
        int recoverEnergy = 0;

        string text = string.Empty;
        if (mEnergyBuyMetadata != null)
        {
            costDiamond = mEnergyBuyMetadata.costDiamond;
            recoverEnergy = mEnergyBuyMetadata.recoverEnergy;
            text = string.Format(Localization.Get("EnergyBuy_Content"), costDiamond, recoverEnergy) + "\n";
            OKButton.isEnabled = true;
        }
        else
        {
            text = Localization.Get("EnergyBuy_BuyTimeFull") + "\n" ;
            OKButton.isEnabled = false;
        }

        mAreadyBuyTime = data.vipInfo.buyTiLiCount;
        // Example: a VIP row allowing 6 buys with 2 used shows 2 bought and 4 left.
        int leftTime = mVipMetadata.buyEnargyNumber - mAreadyBuyTime ;
        text += string.Format(Localization.Get("EnergyBuy_Times"),
            mAreadyBuyTime, leftTime);

        ContentLabel.text = text;
    }

    /// <summary>
    ///  购买成功后刷新界面，！！外嵌方法，请调用该回调，会自动打开提示和刷新界面
    /// </summary>
    /// <returns></returns>
    private void BuyEnergySuccess(params object[] args)
    {
        // A successful buy closes the dialog through the reverse tween rather than redrawing it.
        OnCancelButton();
    }

    public void OnOkButton()
    {
        PlayerDetailData player = DataManager.Instance.getData<PlayerDetailData>();
        if (mEnergyBuyMetadata == null)
            return;
        // Diamonds are checked before the VIP buy limit, and the purchase is requested only when
        // both pass.
        if (player.diamond < mEnergyBuyMetadata.costDiamond)
        {
            UIWindowManager.Instance.OpenWindow(WindowID.VipSystem,1); //打开钻石购买界面
        }
        else
        {
            if (mAreadyBuyTime >= mVipMetadata.buyEnargyNumber)
            {
                DlgYesNoUIData data = new DlgYesNoUIData(
                    OnNotEnoughTimeDlg, 
                    Localization.Get("NotEnoughBuyEnergyTime"), 
                    Localization.Get("NotEnoughBuyEnergyTimeTips"), 
                    DlgYesNoType.YesNo, Localization.Get("LookVIP"), string.Empty , true);
                UIWindowManager.Instance.OpenWindow(WindowID.DlgTipYesNo, data);
			}
			else 
			{
				BuyEnergyData.RequestBuyEnergyData ();
			}
        }
    }

    private void OnNotEnoughDiamondDlg(int result)
    {
        if (result == 1)
        {
            UIWindowManager.Instance.OpenWindow(WindowID.VipSystem,1); //打开钻石购买界面
        }
    }

    private void OnNotEnoughTimeDlg(int result)
    {
        if (result == 1)
        {
            UIWindowManager.Instance.OpenWindow(WindowID.VipSystem, 0); //打开VIP特权界面
        }
    }

    public void OnCancelButton()
    {
		mTweenScale.onFinished.Add (new EventDelegate (CloseWindow));
        mTweenScale.PlayReverse();
    }

    void Update()
    {
        // Runs each frame while the dialog is active, so the recovery text stays current.
        if (!PlayerDetailData.isEnergyFull())
        {
            TimeCountLabel.text = string.Format(Localization.Get("EnergyBuy_RecoveryTime"),
                UsefulMath.getMinuteTime( PlayerDetailData.getCurrent().leftRecoverTime ));
        } 
        else
        {
            TimeCountLabel.text = Localization.Get("EnergyBuy_RecoveryFull");
        }
    }
}
