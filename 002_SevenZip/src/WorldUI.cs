/*
 * Drives the main world screen and the windows opened from it. Function ids from buildings and the
 * top bar are checked against the player's level and mapped to a window, and openOneWindow counts
 * each window and hooks its close event. When the count returns to zero, or when windows recovered
 * at start are all popped, the world groups and full resource bar come back and closeWindowEvent
 * and showWorldEvent fire. Opening raises openWindowEvent and, unless suppressed, hideWorldEvent,
 * which listeners such as TimeLimitButton use.
 */
using UnityEngine;
using System.Collections.Generic;


public class WorldUI : MonoNotifier
{

    public WindowID[] buildingWindowIDs;
    public GameObject[] tipSigns;

    public GameObject PlayerIconGroup;
    public GameObject PlayerNumGroup;
    public GameObject FunctionGroup;
    public UIGrid mGrid;
    public GameObject CoinObj;
    public GameObject DiamondObj;
    public GameObject EnergyObj;
    public GameObject ActivitiesButton;

    public TweenPosition functionBoardTweenH;
    public TweenPosition functionBoardTweenV;

    /// <summary>
    /// Counts the windows tracked by openOneWindow that have not yet raised their close event. The
    /// world UI returns when this count reaches zero or below.
    /// </summary>
    private int openedWindowCount;
    /// <summary>
    /// Tracks whether the home function board is expanded. OnHomeEvent flips it and hideHomeButtons
    /// reads it.
    /// </summary>
    private bool isOpenHomeButton = false;

    public event EventWithNoArgs openWindowEvent;
    public event EventWithNoArgs closeWindowEvent;
    public event EventWithNoArgs hideWorldEvent;
    public event EventWithNoArgs showWorldEvent;

    private void Awake()
    {
        // Registers this instance with the window manager as its worldUIInstance.
        Singleton<UIWindowManager>.Instance.worldUIInstance = this;
    }

    public void OnHomeEvent()
    {
        // The flag is flipped first, so Play(true) runs both tweens forward to open the board and
        // Play(false) runs them back to close it, each with a matching sound.
        isOpenHomeButton = !isOpenHomeButton;
        functionBoardTweenH.Play(isOpenHomeButton);
        functionBoardTweenV.Play(isOpenHomeButton);
        if (isOpenHomeButton)
        {
            Singleton<SoundManager>.Instance.playerUISound(UISoundType.OpenHomeMenu);
        }
        else
        {
            Singleton<SoundManager>.Instance.playerUISound(UISoundType.CloseHomeMenu);
        }
    }

    
    public void hideHomeButtons()
    {
        // Only collapses an open board. When the board is already closed, nothing toggles and no
        // close sound plays.
        if (isOpenHomeButton) OnHomeEvent();
    }

	// Use this for initialization
    public void initWorldUI()
	{
        GameCore.singleTon().maskFormationHero = HeroMainAttribute.None;
        // Raising RefreshTips here makes RedPointUI recompute every badge each time the world UI
        // is initialized.
        RaiseEvent(MainCastleUIEvent.RefreshTips.ToString());
        // Exactly one branch runs. A hero panel mark clears the window stack and opens function 0
        // (HeroListPanel), a main tree mark only clears the stack, and otherwise stacked windows
        // are recovered. Each mark is reset so it acts once.
        if (HeroMainPanelMark.GetInstance().BMark)
        {
            HeroMainPanelMark.GetInstance().BMark = false;
            Singleton<UIWindowManager>.Instance.clearStack();
            openFunctionID(0);
        }
        else if (MainTreeMark.GetInstance().BMark)
        {
            MainTreeMark.GetInstance().BMark = false;
            Singleton<UIWindowManager>.Instance.clearStack();
        }
        else
            if (Singleton<UIWindowManager>.Instance.recoverAllWindow())
            {
                // Recovered windows are not counted in openedWindowCount. Instead, the manager's
                // popEvent reports the remaining count, and OnPopWindow restores the world when it
                // reaches zero.
                Singleton<UIWindowManager>.Instance.popEvent += OnPopWindow;
                showWorldUI(false);
                if (openWindowEvent != null)
                openWindowEvent();
                if (hideWorldEvent != null)
                    hideWorldEvent();
            }
            
        // Both timers start on every call, whichever branch ran.
        Singleton<TimerManager>.Instance.StartCheckLimitTimer();
        Singleton<TimerManager>.Instance.StartMarqueeTimer();
	}

    //开启每周精选
    public UIWindow showWeekGoodsTipsPanel()
    {
        // Function 76 gates both tip panels, and this one returns null when it is locked. Passing
        // false, false still raises openWindowEvent and counts the window but skips
        // hideWorldEvent. The world groups stay visible unless the window's layer is EPop.
        if (FunctionDataStore.isFunctionOpen(76))
        {
            UIWindow _window = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgWeekGoodsPanel);
            openOneWindow(_window, false, false);
            return _window;
        }
        return null;
    }
    //开启活动提示
    public void showActivitesTipsPanel()
    {
        if (FunctionDataStore.isFunctionOpen(76))
        {
            UIWindow _window = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.ActivitiesTipPanel);
            openOneWindow(_window, false, false);
        }
    }

    public void openBuildingPanel(string pIndexStr)
    {
        // pIndexStr must be a decimal integer, or int.Parse throws.
        openFunctionID(int.Parse(pIndexStr));
    }

    public void openUIBarPanel(string pIndexStr)
    {
        // Top bar indexes are offset by 15 into the function id range. For example, "0" opens
        // function 15 (BagPanel) and "2" opens 17 (DailyTaskPanel).
        openFunctionID(int.Parse(pIndexStr) + 15);
    }

    public bool openFunctionID(int pFunctionID)
    {
        // Function 65 skips the level check and window tracking. It shows a yes/no comment prompt
        // whose answer goes to OnCommentDlg, then returns false.
        if (pFunctionID==65)
        {
            string strComment= GameConfig.Instance.isAppStore ? Localization.Get("Tip_CommentContent_AppStore") : Localization.Get("Tip_CommentContent");
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo,new DlgYesNoUIData (new EventWithOneArg<int>(OnCommentDlg),
                Localization.Get("Tip_CommentTitle"), strComment, DlgYesNoType.YesNo, string.Empty, string.Empty, true));
            return false;
        }
        string pTip = string.Empty;
        // For a locked function, pTip carries the reason text, which is shown in a normal tip
        // dialog.
        bool pIsOpen = FunctionDataStore.isFunctionOpen(pFunctionID, PlayerDetailData.getCurrent().level, out pTip);
        if (!pIsOpen)
        {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, pTip);
            return false;
        }

        // pNeedClearStack is passed as openOneWindow's pHideWorld and pIsFunction as pIgnore.
        // Function bar windows (cases 22 to 27, 29 and 52) therefore raise openWindowEvent but
        // skip hideWorldEvent.
        bool pNeedClearStack = true;
        bool pIsFunction = false;
        UIWindow pWindow = null;

        // Cases 7, 11 and 20 leave pWindow null: they show a dialog or start a request and return
        // false without tracking. Ids with no case also return false.
        switch (pFunctionID)
        {
            case 0:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.HeroListPanel);
                break;
            case 1:
                pWindow=Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.AltarPanel);
                break;
            case 2:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.StageMapPanel);
                break;
            case 3:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.InstanceMapPanel, InstanceType.InstanceTypeRes);
                break;
            case 4:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.NormalShopPanel);
                break;
            case 6:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.CompetePanel);
                break;
            case 5:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RelicDefendEntrancePanel);
                break;
            case 7:
                SocialityInfoData.OnClickBuilding();
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
                break;
            case 8:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.EnchantPanel, new EncharUIData(HeroCardData.GetFirstHero(), -1, false));
                break;
            case 9:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.WharfageShopPanel);
                break;
            case 10:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.TreasuryShopPanel);
                break;
            case 11:
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("FunctionNotOpen"));
                break;
            case 12:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.TimeCrackPanel);
                break;
            case 13:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.InstanceMapPanel, InstanceType.InstanceTypeEuip);
                break;
            case 14:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BurningCrusadePanel);
                break;
            case 15:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BagPanel);
                break;
            case 16:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.ItemComposePanel);
                break;
            case 17:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DailyTaskPanel);
                break;
            case 18:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.MainTaskPanel);
                break;
            case 19:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.HandBookListPanel);
                break;
            case 20:
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, Localization.Get("FunctionNotOpen"));
                break;
            case 21:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RankPanel);
                break;
            case 22:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.PlayerInfoPanel);
                pIsFunction = true;
                break;
            case 23:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyCoinPanel);
                pIsFunction = true;
                break;
            case 24:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, (int)eVipEnumType.NormalVip);
                pIsFunction = true;
                break;
            case 25:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.BuyEnergyPanel);
                pIsFunction = true;
                break;
            case 26:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.SignPanel);
                pIsFunction = true;
                break;
            case 27:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.MailPanel);
                pIsFunction = true;
                break;
            case 28:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.StageMapPanel,true);
                break;
            case 29:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, (int)eVipEnumType.GoldExchange);
                pIsFunction = true;
                break;
            case 30:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.TimeCrackPanel);
                break;            
            
            case 52:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.VipSystem, (int)eVipEnumType.RechargeVip);
                pIsFunction = true;
                break;
            case 54:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RechargeActivitiesPanel);
                break;
            case 56:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.FriendPanel);
                break;
            case 32:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RelicDefendEntrancePanel);
                break;
            case 77:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.SocialityScoreBattle);
                break;
            case 78:
                pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.SocialityBossBattle);
                break;
        }
        // Only a window that reports Opened is tracked and counted. A true result tells callers
        // the window is now open.
        if (pWindow != null  &&  pWindow.Opened )
        {
            openOneWindow(pWindow, pNeedClearStack, pIsFunction);
            return true;
        }
        return false;
    }

    public void OpenSocialityScoreBattle()
    {
        openFunctionID(77);
    }
    public void OpenSocialityBossBattle()
    {
        openFunctionID(78);
    }

    public void OnCommentDlg(int pResult)
    {
        // Only a result of 1 sends the comment request and calls SDKInterface.showComment; any
        // other answer does nothing.
        if(pResult==1)
        {
            CommentData.requestCommentData();
            SDKInterface.Instance.showComment();
        }
    }

    /// <summary>
    /// A positive socialityID opens SocialityPanel, while zero or negative opens
    /// SocialityListPanel. Either window is tracked with hideWorldEvent raised.
    /// </summary>
    public void OpenSocialityPanel(long socialityID)
    {
        bool pNeedClearStack = true;
        bool pIsFunction = false;

        UIWindow pWindow = null;
        if (socialityID > 0)
        {
            pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.SocialityPanel);
        }
        else
        {
            pWindow = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.SocialityListPanel);
        }
        openOneWindow(pWindow, pNeedClearStack, pIsFunction);
    }

    /// <summary>
    /// EPop-layer windows hide the player icon and function groups at once, whatever the flags.
    /// Every call adds one to openedWindowCount and hooks closeOneWindow to the window's
    /// closeEvent, so each tracked window must raise closeEvent once to keep the count balanced.
    /// </summary>
    private void openOneWindow(UIWindow pWindow,bool pHideWorld=true,bool pIgnore=false)
    {
        if (pWindow.windowLayer == WindowLayer.EPop)
        {
            showWorldUI(false);
        }
        openedWindowCount++;
        pWindow.closeEvent += closeOneWindow;

        if (openWindowEvent != null)
            openWindowEvent();
        if (pIgnore)
            return;
        if (pHideWorld && hideWorldEvent != null)
            hideWorldEvent();
       
    }

    /// <summary>
    /// With two tracked windows open, the first close drops the count to 1 and nothing changes. The
    /// second close drops it to 0, which restores the world groups and full resource bar and fires
    /// closeWindowEvent, then showWorldEvent.
    /// </summary>
    private void closeOneWindow(UIWindow window)
    {
        openedWindowCount--;

        if (openedWindowCount <= 0)
        {
            showWorldUI(true);
            RecoveryResourceBar();
            if (closeWindowEvent != null)
                closeWindowEvent();
            if (showWorldEvent != null)
                showWorldEvent();
        }
    }

    /// <summary>
    /// Unsubscribes on the final pop, so the restore runs once per recovery.
    /// </summary>
    private void OnPopWindow(int pCount)
    {
        if (pCount <= 0)
        {
            Singleton<UIWindowManager>.Instance.popEvent -= OnPopWindow;
            showWorldUI(true);
            RecoveryResourceBar();
            if (closeWindowEvent != null)
                closeWindowEvent();
            if (showWorldEvent != null)
                showWorldEvent();
        }
    }

    /// <summary>
    /// Toggles only the player icon and function groups; the resource counters are set by the
    /// resource bar methods.
    /// </summary>
    private void showWorldUI(bool pShow)
    {
        PlayerIconGroup.SetActive(pShow);
        FunctionGroup.SetActive(pShow);
    }
    /// <summary>
    /// 主菜单中只显示某一类资源 其他类型资源将被隐藏
    /// </summary>
    /// <param name="Type"></param>
    public void ShowSingleResource(ResourceType Type)
    {
        // All three counters are hidden first, so None or any other value leaves the bar empty.
        // Reposition then lays the grid out again after the change.
        CoinObj.SetActive(false);
        DiamondObj.SetActive(false);
        EnergyObj.SetActive(false);
        switch (Type)
        {
            case ResourceType.None:
                break;
            case ResourceType.Gold:
                CoinObj.SetActive(true);
                break;
            case ResourceType.Diamond:
                DiamondObj.SetActive(true);
                break;
            case ResourceType.Energy:
                EnergyObj.SetActive(true);
                break;
            default:
                break;
        }
        mGrid.Reposition();
    }

    /// <summary>
    /// 显示并且排序多个资源
    /// </summary>
    /// <param name="pTypes"></param>
    public void ShowMultipleResource(List<ResourceType> pTypes)
    {
        // A null list leaves all three counters hidden, and duplicate entries are harmless. The
        // list order does not decide the layout, which is left to mGrid.Reposition.
        CoinObj.SetActive(false);
        DiamondObj.SetActive(false);
        EnergyObj.SetActive(false);
        if (pTypes == null)
        {
            mGrid.Reposition();
            return;
        }
        foreach (ResourceType res in pTypes)
        {
            switch (res)
            {
                case ResourceType.None:
                    break;
                case ResourceType.Gold:
                    CoinObj.SetActive(true);
                    break;
                case ResourceType.Diamond:
                    DiamondObj.SetActive(true);
                    break;
                case ResourceType.Energy:
                    EnergyObj.SetActive(true);
                    break;
                default:
                    break;
            }
        }
        mGrid.Reposition();
    }

    /// <summary>
    /// 重置资源显示
    /// </summary>
    public void RecoveryResourceBar()
    {
        // Shows all three counters again. closeOneWindow and OnPopWindow call this when the world
        // returns.
        CoinObj.SetActive(true);
        DiamondObj.SetActive(true);
        EnergyObj.SetActive(true);
        mGrid.Reposition();
    }

}
