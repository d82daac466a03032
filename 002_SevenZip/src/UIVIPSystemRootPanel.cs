/*
 * Root VIP dialog with three tabs: index 0 shows the VIP privilege object, 1 the recharge list and
 * 2 the welfare panel. While open it listens for VIP data updates and redraws the level,
 * experience bar and note. It scales in on open and scales out before closing.
 */
using UnityEngine;

public class UIVIPSystemRootPanel : UIDialog
{

    public UILabel currentVIPLevelLable;
    public UILabel upgradeLabel;
    public UIProgressBar upgradeProgressBar;
    public UILabel noteLabel;
    public UIPanel chargePanel;
    public UIPanel vipPanel;
    public UIPanel welfarePanel;
    public TweenScale mTweenScale;
    public GameObject vipGameObject;
    public UIWelfarePanel mUIWelfarePanel;
    public UIRechargePanel rechargeGameObject;
    public TabView mTabView;
    public GameObject welfareButton;

    /// <summary>
    /// Holds the last chosen tab. It is not reset on close, so the next open returns to it unless
    /// args give another index.
    /// </summary>
    int currentIndex;

    public override void Init()
    {
        //当前选择的列表  
        mTabView.chooseEvent += ChoseTabViewHandle;
    }

    protected override void OnOpen(params object[] args)
    {
        // Child panels sit one depth above this dialog's panel so they draw over it.
        chargePanel.depth = myPanel.depth + 1;
        vipPanel.depth = myPanel.depth + 1;
        welfarePanel.depth = myPanel.depth + 1;
        AddEventHandler(VIPDataEvent.VIPDataUpdate.ToString(), OnDataUpdata);
        OnDataUpdata();
        mTweenScale.onFinished.Clear();
        mTweenScale.PlayForward();
        // The stored tab is applied first. An index in args[0] then replaces currentIndex and
        // selects that tab in the TabView.
        ChoseTabViewHandle(currentIndex);
        if (args.Length > 0)
        {
            currentIndex = (int)args[0];
            mTabView.setChoosedTab(currentIndex);
        }
        welfareButton.SetActive(FunctionDataStore.isFunctionOpen(FunctionType.Welfare));
    }

    public void OnCloseButton()
    {
        mTweenScale.onFinished.Add(new EventDelegate(CloseWindow));
        mTweenScale.PlayReverse();
    }

    protected override void OnClose()
    {
        RemoveEventHandler(VIPDataEvent.VIPDataUpdate.ToString(), OnDataUpdata);
    }

    void OnDataUpdata(params object[] objs)
    {
        VIPData vipData = Singleton<DataManager>.Instance.getData<VIPData>();
        VIPMetadata meta = VIPDataStore.getVIPMetadata(vipData.vipInfo.vipLevel);
        VIPMetadata nextMeta = VIPDataStore.getVIPMetadata(vipData.vipInfo.vipLevel + 1);
        currentVIPLevelLable.text = string.Format("VIP{0}", vipData.vipInfo.vipLevel);
        // With a next level, progress is vipExp over the current level's vipEXP. For example, 300
        // of 500 shows "300/500", a 0.6 bar, and 200 still needed for level+1. At the top level
        // the bar is full and the max-level note is shown.
        if (nextMeta != null)
        {
            upgradeLabel.text = vipData.vipInfo.vipExp + "/" + meta.vipEXP;
            upgradeProgressBar.value = (float)vipData.vipInfo.vipExp / meta.vipEXP;
            noteLabel.text = string.Format(Localization.Get("ChargeFormatVIPTips"), meta.vipEXP - vipData.vipInfo.vipExp, vipData.vipInfo.vipLevel + 1);
        }
        else
        {
            upgradeLabel.text = string.Format(Localization.Get("VIP_HasCharged"), vipData.vipInfo.vipExp);
            upgradeProgressBar.value = 1;
            noteLabel.text = (string.Format(Localization.Get("VIP_MAXLEVEL"), vipData.vipInfo.vipLevel)).ChangeColor(TextColor.Green);
        }
    }

    /// <summary>
    /// Only indices 0 to 2 change anything, and each one hides the other two groups.
    /// </summary>
    public void ChoseTabViewHandle(int index)
    {
        currentIndex = index;
        if (index == 0)
        {
            vipGameObject.SetActive(true);
            mUIWelfarePanel.CloseGroup();
            rechargeGameObject.CloseGroup();
        }
        else if (index == 1)
        {
            vipGameObject.SetActive(false);
            rechargeGameObject.OpenGroup();
            mUIWelfarePanel.CloseGroup();
        }
        else if (index == 2)
        {
            vipGameObject.SetActive(false);
            rechargeGameObject.CloseGroup();
            mUIWelfarePanel.OpenGroup();
        }
    }
}
