/*
 * Creates UI windows from prefabs on first use under a tagged UIParent, caches them by WindowID,
 * and opens or closes them. Each window's layer and panel depth come from its ID. IDs below 100 go
 * to the pop layer and the rest to the dialog layer, each new window ten depth units above the
 * active ones of its layer. Pop windows opened in the world map state also join a back stack with
 * their arguments: pushing hides the previous top, and closing shows it again. CloseAllWindow can
 * save that stack so recoverAllWindow reopens it in the same order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 界面管理器。
/// 整个游戏中只会存在一份该类的实例。
/// </summary>
public class UIWindowManager : Singleton<UIWindowManager>
{
    private Transform m_uiParent;
    [HideInInspector]
    public WorldMap worldMapInstance;
    [HideInInspector]
    public WorldUI worldUIInstance;
    [HideInInspector]
    public BattleUI battleUIInstance;

    /// <summary>
    /// Both events pass the back stack's count after the change. popEvent is not raised when a
    /// window is removed from below the top.
    /// </summary>
    public event EventWithOneArg<int> pushEvent;
    public event EventWithOneArg<int> popEvent;

    private GameObject mJumpIconBox;

    private GameObject mJumpTextBox;

    /// <summary>
    /// 返回当前属于该管理器管辖的界面元素的父节点
    /// </summary>
    public Transform UIParent
    {
        // Searches for the UIParent tag only while the cached transform is null, so the lookup
        // repeats on each access until the root exists.
        get
        {
            if (m_uiParent == null)
            {
                GameObject tRoot = GameObject.FindWithTag("UIParent");
                if (tRoot != null)
                {
                    m_uiParent = tRoot.transform;
                }
            }
            return m_uiParent;
        }
    }

    /// <summary>
    /// 界面窗口资源依据ID的分布索引，仅与窗口资源文件相关
    /// </summary>
    Dictionary<WindowID, UIWindow> m_windowMap = new Dictionary<WindowID, UIWindow>();

    /// <summary>
    /// 主界面窗口打开历史
    /// </summary>
    Stack<UIWindow> windowStack = new Stack<UIWindow>();

    /// <summary>
    /// 主界面窗口打开时的参数历史
    /// </summary>
    Stack<object[]> windowDataStack = new Stack<object[]>();

    /// <summary>
    /// 需要在回到主场景时恢复的窗口id历史
    /// </summary>
    Stack<WindowID> recoverIdStack = new Stack<WindowID>();

    /// <summary>
    /// 需要在回到主场景时恢复的窗口打开参数历史
    /// </summary>
    Stack<object[]> recoverDataStack = new Stack<object[]>();

    /// <summary>
    /// 当前获取焦点的窗口，只会是pop窗口，获取不到。
    /// </summary>
    public UIWindow FocusWindow
    {
        get
        {
            // Any active dialog-layer window, other than the four kinds GetActiveWinCount skips,
            // means no pop window has focus. Otherwise the top of the back stack has focus, or
            // null is returned when the stack is empty.
            if (GetActiveWinCount(WindowLayer.EDlg) > 0)
            {
                return null;
            }
            if (windowStack.Count > 0)
            {
                return windowStack.Peek();
            }
            return null;
        }
    }
    /// <summary>
    /// 压入一个界面到最前面
    /// </summary>
    /// <param name="window"></param>
    /// <param name="args"></param>
    private void PushWindow(UIWindow window, object[] args)
    {
        // The previous top is hidden and told it lost focus before the new window goes on top, so
        // windows below the top stay hidden.
        if (windowStack.Count > 0)
        {
            UIWindow tWin = windowStack.Peek();
            tWin.gameObject.SetActive(false);
            tWin.focusOutWindow();
        }
        windowStack.Push(window);
        // windowDataStack moves in step with windowStack, so the args at each depth belong to the
        // window at the same depth.
        windowDataStack.Push(args);
        if (pushEvent != null)
        {
            pushEvent(windowStack.Count);
        }
    }

    /// <summary>
    /// 弹出窗口
    /// </summary>
    /// <param name="window"></param>
    private void PopWindow(UIWindow window)
    {
        // A window closed while not on top only takes its own entries out; the top stays shown.
        if (windowStack.Count == 0 || windowStack.Peek() != window)
        {
            // ToArray lists the top first, so walking it from the end re-pushes the bottom first
            // and keeps the order. For example, closing B in A,B,C with C on top leaves A,C with C
            // still on top. Every occurrence of the window is dropped.
            UIWindow[] tWins = windowStack.ToArray();
            object[][] tArgs = windowDataStack.ToArray();
            windowStack.Clear();
            windowDataStack.Clear();
            for (int i = tWins.Length - 1; i >= 0; i--)
            {
                if (tWins[i] != window)
                {
                    windowStack.Push(tWins[i]);
                    windowDataStack.Push(tArgs[i]);
                }
            }
            return;
        }
        windowStack.Pop();
        windowDataStack.Pop();

        if (windowStack.Count > 0)
        {
            UIWindow tWin = windowStack.Peek();
            tWin.gameObject.SetActive(true);
            tWin.focusInWindow();
        }
        if (popEvent != null)
        {
            popEvent(windowStack.Count);
        }
    }

    /// <summary>
    /// 通过Id获取窗口，如果该窗口没有建立，那么会自动建立一个参数中指定ID的窗口，并且返回。
    /// </summary>
    /// <param name="windowId">窗口的Id</param>
    /// <returns>指定id的窗口，也包括新创建的</returns>
    private UIWindow GetWindow(WindowID windowId, System.Action<UIWindow> Act, bool pIsClose = false)
    {
        // Without a UI root nothing can be found or created, so null is returned and the action is
        // not run.
        if (UIParent == null || UIParent.gameObject == null)
        {
            return null;
        }
        UIWindow window = null;
        //1. 窗口已经创建了
        if (m_windowMap.ContainsKey(windowId))
        {
            window = m_windowMap[windowId];
            // A destroyed window compares equal to null under Unity's object equality, so its
            // stale entry is dropped and the window is built again below.
            if (window == null)
            {
                m_windowMap.Remove(windowId);
            }
        }
        if (window != null && window.gameObject != null)
        {
            Act(window);
            return window;
        }
        else if (pIsClose)
        {
            // Closing must not create a window, so with pIsClose set a missing window just returns
            // null.
            return null;
        }
        //2. 窗口还没有被创建
        //2.1 从资源文件夹创建
        string tPath = NounMapper.GetUIPrefabPath(windowId);
        // The prefab path comes from NounMapper for this ID, and NGUITools adds the instance as a
        // child of UIParent.
        GameObject pObject = Resources.Load(tPath) as GameObject;

        GameObject tWinObject = NGUITools.AddChild(UIParent.gameObject, pObject);
        UIPanel tPanel = tWinObject.GetComponent<UIPanel>();
        window = tWinObject.GetComponent<UIWindow>();
        window.ID = windowId;
        window.myPanel = tPanel;
        // The depth set here from the layer enum's numeric value is replaced by OpenWindow's
        // action, which runs right after.
        window.Init();
        tPanel.depth = (int)window.windowLayer;

        //2.2.放入索引
        m_windowMap.Add(windowId, window);
        Act(window);

        return window;

    }

    /// <summary>
    /// Lookup only: unlike the private overload it never creates a window. showWindow therefore
    /// does nothing, and GetWindowDepth returns -1, for IDs not yet opened.
    /// </summary>
    public UIWindow GetWindow(WindowID windowId)
    {
        if (m_windowMap.ContainsKey(windowId))
        {
            return m_windowMap[windowId];
        }
        return null;
    }

    /// <summary>
    /// 获取一个窗口就将它设置为活动窗口，仅对于活动窗口开放的接口
    /// </summary>
    /// <param name="windowId">窗口的Id</param>
    public void showWindow(WindowID windowId, bool pShow)
    {
        UIWindow tWin = GetWindow(windowId);
        if (tWin != null)
        {
            tWin.gameObject.SetActive(pShow);
        }
    }

    public int GetWindowDepth(WindowID Id)
    {
        int rDepth = -1;
        UIWindow tWin = GetWindow(Id);
        if (tWin != null)
        {
            rDepth = tWin.myPanel.depth;
        }
        return rDepth;
    }

    /// <summary>
    /// 得到当前正在显示的窗口个数
    /// </summary>
    /// <returns></returns>
    public int GetActiveWinCount(WindowLayer pLayer)
    {
        int rCount = 0;
        foreach (UIWindow tWindow in m_windowMap.Values)
        {
            // These four overlay windows are left out of the count. They neither raise the depth
            // of new windows nor take focus away from the back stack.
            if (tWindow.ID == WindowID.DlgTipNomal
                || tWindow.ID == WindowID.DlgGetReward
                || tWindow.ID == WindowID.DlgChatPanel
                || tWindow.ID == WindowID.DlgMarqueePanel)
            {
                continue;
            }
            if (tWindow.windowLayer == pLayer && tWindow != null
                && tWindow.gameObject != null && tWindow.gameObject.activeSelf)
            {
                rCount++;
            }
        }
        return rCount;
    }

    /// <summary>
    /// 参数一：窗口Id
    /// 参数二：可变参数，给窗口赋值时传递的参数
    /// 返回值：返回当前打开的窗口（WindowID.LoginUI--》LoginUI）
    /// </summary>
    /// <returns></returns>
    public UIWindow OpenWindow(WindowID ID, params object[] args)
    {
        WindowLayer tLayer = WindowLayer.EPop;
        int tDepth = 0;
        // With two active pop windows, a pop ID gets depth 5 + 2 * 10 = 25. With one active
        // dialog, an ID of 100 or more gets 100 + 1 * 10 = 110. The count is taken before the
        // window opens, so reopening an already active window counts itself.
        if ((int)ID < 100)
        {
            tLayer = WindowLayer.EPop;
            tDepth = 5 + GetActiveWinCount(WindowLayer.EPop) * 10;
        }
        else
        {
            tLayer = WindowLayer.EDlg;
            tDepth = 100 + GetActiveWinCount(WindowLayer.EDlg) * 10;
        }
        UIWindow tWindow = GetWindow(ID, (win) =>
        {
            win.windowLayer = tLayer;
            win.myPanel.depth = tDepth;
            // Only pop windows opened on the world map join the back stack, each entry with its
            // own closeEvent handler, which the window drops when it closes.
            if (win.windowLayer == WindowLayer.EPop
            && Singleton<GameStateManager>.Instance.currentState == GameStateType.WorldMapState)
            {
                PushWindow(win, args);
                win.closeEvent += PopWindow;
            }
            win.OpenWindow(args);
        });
        return tWindow;
    }

    /// <summary>
    /// 关闭一个窗口，只有一个输入参数代表的是被关闭的窗口的Id
    /// </summary>
    /// <param name="Id">窗口的Id</param>
    public UIWindow CloseWindow(WindowID Id, bool isDestroy = false)
    {
        UIWindow tWindow = GetWindow(Id, (win) =>
        {
            // The window's own CloseWindow runs first. With isDestroy the object is then destroyed
            // and dropped from the cache, so the next open loads the prefab again.
            win.CloseWindow();
            if (isDestroy)
            {
                GameObject.Destroy(win.gameObject);
                m_windowMap.Remove(Id);
            }
        }, true);
        // Returns null when the window was never created.
        return tWindow;
    }

    /// <summary>
    /// 回到主场景时恢复需要恢复的窗口
    /// </summary>
    public bool recoverAllWindow()
    {
        // Returns whether there was anything to reopen.
        bool result = recoverIdStack.Count > 0;
        while (recoverIdStack.Count > 0)
        {
            // CloseAllWindow saved the back stack top first, so popping here reopens bottom first.
            // A stack A,B,C with C on top is saved as C,B,A and reopened as A, then B, then C.
            WindowID tWin = recoverIdStack.Pop();
            OpenWindow(tWin, recoverDataStack.Pop());
        }
        recoverIdStack.Clear();
        recoverDataStack.Clear();

        return result;
    }

    /// <summary>
    /// 关闭所有的窗口，除了加载界面
    /// </summary>
    public void CloseAllWindow()
    {
        // Nothing here pops windowStack. The loop advances only when tPeek.CloseWindow leads to
        // PopWindow, which OpenWindow subscribed to closeEvent, taking the top off.
        while (windowStack.Count > 0)
        {
            UIWindow tPeek = windowStack.Peek();
            object[] tArgs = windowDataStack.Peek();
            // The back stack is saved for recovery only when the previous game state was the world
            // map.
            if (Singleton<GameStateManager>.Instance.previousState == GameStateType.WorldMapState)
            {
                recoverIdStack.Push(tPeek.ID);
                recoverDataStack.Push(tArgs);
            }
            // Removing the entry first keeps the later pass over m_windowMap from closing this
            // window a second time.
            if (m_windowMap.ContainsKey(tPeek.ID))
            {
                m_windowMap.Remove(tPeek.ID);
            }
            tPeek.CloseWindow();
        }
        foreach (UIWindow window in m_windowMap.Values)
        {
            if (window == null || window.gameObject == null)
            {
                // A destroyed entry is skipped; the map is still cleared below.
                continue;
            }
            // The loading window is left open. After this pass every entry is forgotten, so later
            // opens instantiate fresh windows.
            if (window.ID != WindowID.DlgLoading)
            {
                window.CloseWindow();
            }
        }
        m_windowMap.Clear();
        windowStack.Clear();
    }

    /// <summary>
    /// Only the recovery stacks are cleared, so the next recoverAllWindow returns false; the live
    /// back stack is untouched.
    /// </summary>
    public void clearStack()
    {
        recoverIdStack.Clear();
        recoverDataStack.Clear();
    }

    #region 自动打开界面接口，我最好还是把它写在这里
    public bool openWindowByFunctionID(int pFunctionID)
    {
        string tTip = string.Empty;
        // The check uses the current player level and supplies the tip text shown when the
        // function is locked.
        bool tIsOpen = FunctionDataStore.isFunctionOpen(pFunctionID,
            PlayerDetailData.getCurrent().level, out tTip);
        if (!tIsOpen)
        {
            OpenWindow(WindowID.DlgTipNomal, tTip);
            return false;
        }
        UIWindow tWin = null;
        // The result is tIsOpen, not tWin. Any unlocked ID returns true, including IDs with no
        // case here and case 7, which opens a wait tip instead of a panel.
        switch (pFunctionID)
        {
            case 0: // 英雄界面
                tWin = OpenWindow(WindowID.HeroListPanel);
                break;
            case 1: // 英雄祭坛界面		
                tWin = OpenWindow(WindowID.AltarPanel);
                break;
            case 2://普通挑战界面
                tWin = OpenWindow(WindowID.StageMapPanel);
                break;
            case 3://资源副本
                tWin = OpenWindow(WindowID.InstanceMapPanel, InstanceType.InstanceTypeRes);
                break;
            case 4://普通商店
                tWin = OpenWindow(WindowID.NormalShopPanel);
                break;
            case 5://古遗迹
                tWin = OpenWindow(WindowID.RelicDefendEntrancePanel);
                break;
            case 6://竞技场
                tWin = OpenWindow(WindowID.CompetePanel);
                break;
            case 7://部落
                SocialityInfoData.OnClickBuilding();
                Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipWait);
                break;
            case 8://附魔
                tWin = OpenWindow(WindowID.EnchantPanel, new EncharUIData(HeroCardData.GetFirstHero(), -1, false));
                break;
            case 9://船商
                tWin = OpenWindow(WindowID.WharfageShopPanel);
                break;
            case 10://国库
                tWin = OpenWindow(WindowID.TreasuryShopPanel);
                break;
            case 11://虚空遗迹 （参考副本）
                // Cases 11 and 20 pass the level check yet only show the FunctionNotOpen tip.
                tWin = OpenWindow(WindowID.DlgTipNomal, Localization.Get("FunctionNotOpen"));
                break;
            case 12://苦难之道
                tWin = OpenWindow(WindowID.TimeCrackPanel);
                break;
            case 13:// 装备副本
                tWin = OpenWindow(WindowID.InstanceMapPanel, InstanceType.InstanceTypeEuip);
                break;
            case 14://焚风峡谷
                tWin = OpenWindow(WindowID.BurningCrusadePanel);
                break;
            case 15://背包
                tWin = OpenWindow(WindowID.BagPanel);
                break;
            case 16://合成界面
                tWin = OpenWindow(WindowID.ItemComposePanel);
                break;
            case 17://每日任务界面
                tWin = OpenWindow(WindowID.DailyTaskPanel);
                break;
            case 18://主线任务界面
                tWin = OpenWindow(WindowID.MainTaskPanel);
                break;
            case 19://图鉴
                tWin = OpenWindow(WindowID.HandBookListPanel);
                break;
            case 20://作战计划 
                tWin = OpenWindow(WindowID.DlgTipNomal, Localization.Get("FunctionNotOpen"));
                break;
            case 21://排行榜
                tWin = OpenWindow(WindowID.RankPanel);
                break;
            case 22://军团资料
                tWin = OpenWindow(WindowID.PlayerInfoPanel);
                break;
            case 23://购买金币
                tWin = OpenWindow(WindowID.BuyCoinPanel);
                break;
            case 24://VIP特权
                tWin = OpenWindow(WindowID.VipSystem, (int)eVipEnumType.NormalVip);
                break;
            case 25://补充体力
                tWin = OpenWindow(WindowID.BuyEnergyPanel);
                break;
            case 26://每日签到
                tWin = OpenWindow(WindowID.SignPanel);
                break;
            case 27://邮箱
                tWin = OpenWindow(WindowID.MailPanel);
                break;
            case 28:// 精英副本
                // Same panel as case 2, opened with true as its argument.
                tWin = OpenWindow(WindowID.StageMapPanel, true);
                break;
            case 29://兑换码
                tWin = OpenWindow(WindowID.VipSystem, (int)eVipEnumType.GoldExchange);
                break;
            case 30://任务补给站
                tWin = OpenWindow(WindowID.TimeCrackPanel);
                break;
            case 51://充值活动
                tWin = OpenWindow(WindowID.RechargeActivitiesPanel);
                break;
            case 52://充值
                tWin = OpenWindow(WindowID.VipSystem, (int)eVipEnumType.RechargeVip);
                break;
            case 55:
                tWin = OpenWindow(WindowID.RelicShopPanel);
                break;
            case 56:
                tWin = OpenWindow(WindowID.FriendPanel);
                break;
        }
        return tIsOpen;
    }
    #endregion

    /// <summary>
    /// 跳转条底
    /// </summary>
    public GameObject jumpIconBox
    {
        get
        {
            // The search by name repeats on every access while the object is missing, and each
            // miss logs an error.
            if (mJumpIconBox == null)
                mJumpIconBox = GameObject.Find("JumpIconBox");
            if (mJumpIconBox == null)
                Debug.LogError("you don't have a 'JumpIconBox' the anchor of which is 'BottomLeft'.");
            return mJumpIconBox;
        }
    }

    /// <summary>
    /// 跳转条文字
    /// </summary>
    public GameObject jumpTextBox
    {
        get
        {
            if (mJumpTextBox == null)
                mJumpTextBox = GameObject.Find("JumpTextBox");
            if (mJumpTextBox == null)
                Debug.LogError("you don't have a 'JumpTextBox' the anchor of which is 'BottomLeft'.");
            return mJumpTextBox;
        }
    }

    /// <summary>
    /// 是否显示战斗力变化提示
    /// </summary>
    /// <param name="pShow"></param>
    public void showBattleInfo(bool pShow)
    {
        // The choice is saved under BattleInfo before the text box is toggled, so it is kept even
        // when the box is missing.
        PlayerPrefs.SetInt("BattleInfo", pShow == true ? 1 : 0);

        if (jumpTextBox != null)
        {
            jumpTextBox.SetActive(pShow);
        }
    }
    /// <summary>
    /// 战斗力变化提示是否显示
    /// </summary>
    /// <returns></returns>
    public bool isBattleInfoShowed()
    {
        // Defaults to shown when nothing has been saved.
        return PlayerPrefs.GetInt("BattleInfo", 1) == 1 ? true : false;
    }
}
