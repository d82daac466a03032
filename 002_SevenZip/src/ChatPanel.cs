/*
 * Slide-in chat window hosting four channel groups behind a tab view. Opening places it off
 * screen; OnClickChat slides it in and OnClickClose slides it out, and that isPop state also picks
 * the polling interval Update uses to request chat data. Each data response and each tab change
 * runs RefreshPanel, which hides every group, opens the one for the current tab and updates the
 * unread badges.
 */
using UnityEngine;

public delegate void HideChatPanelDelegate();

public class ChatPanel : UIWindow {
    public TweenPosition mTweenPosition;

	public TabView mTabView;

    public UISprite ChatFlag;
    public UISprite SocilityChatFlag;
    public UISprite PrivateChatFlag;
    public UISprite BattleChatFlag;

    /// <summary>
    /// True while the panel is slid into view; it gates the two tween methods and chooses the 15 or
    /// 60 second poll.
    /// </summary>
    private bool isPop = false;
    private int m_nMaxInfoCnt = 100;
    /// <summary>
    /// Seconds since the last poll, shared by both poll rates and not reset when isPop changes:
    /// after 20 s hidden, sliding in triggers a request on the next frame because 20 already
    /// exceeds 15.
    /// </summary>
    private float m_fRefreshInterval = 0;
    private int m_nRefreshTime = 15;
    private int m_unPopRefreshTime = 60;

    //是否是第一次显示
    private static bool isFirstShow = true;

    public WorldChatGroup mWorldChatGroup;
    public SociatyChatGroup mSociatyChatGroup;
    public BattleChatGroup mBattleChatGroup;
    public PrivateChatGroup mPrivateChatGroup;

    // Use this for initialization
    void Awake()
    {
        mTabView.chooseEvent += new EventWithOneArg<int>(ChangeTab);
        
    }

    public static void OpenChat()   // chat button delegate
    {
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgChatPanel, null);
    }

    /// <summary>
    /// Does nothing unless the chat window already exists. It slides the panel in, selects tab 3,
    /// then opens the private group aimed at the given player.
    /// </summary>
    public static void OpenPrivateChat(long targetID, string targetName) {
        ChatPanel chatPanel = Singleton<UIWindowManager>.Instance.GetWindow(WindowID.DlgChatPanel) as ChatPanel;
        if (null != chatPanel) {
            chatPanel.OnClickChat();

            chatPanel.mTabView.setChoosedTab(3);
            chatPanel.mPrivateChatGroup.OpenGroup(targetID, targetName);
        }

    }

    public static ChatPanel GetChatPanel()
    {
        ChatPanel chatPanel = Singleton<UIWindowManager>.Instance.GetWindow(WindowID.DlgChatPanel) as ChatPanel;
        return chatPanel;
    }

    public override void Init()
    {
    }

    protected override void OnOpen(params object[] args)
    {
        isFirstShow = true;
        // Groups sit 10 above the panel, at 245; role info panels opened from a chat row are
        // placed at 235 + 12 = 247, above them.
        myPanel.depth = 235;
        int depth = myPanel.depth + 10;

        mWorldChatGroup.InitGroup(depth);
        mSociatyChatGroup.InitGroup(depth);
        mBattleChatGroup.InitGroup(depth);
        mPrivateChatGroup.InitGroup(depth);

        HideAllGroup();
        // Starts the panel at the tween's from position, off screen to the left, matching isPop
        // being false.
        mTweenPosition.transform.localPosition = new Vector3(-1136f, 0, 0);

    }

    protected override void OnClose()
    {
        base.OnClose();
    }

    private void HideAllGroup() {
        mWorldChatGroup.CloseGroup();
        mSociatyChatGroup.CloseGroup();
        mBattleChatGroup.CloseGroup();
        mPrivateChatGroup.CloseGroup();
    }

    void RefreshPanel(params object[] args)
    {
        HideAllGroup();

        // The tab index plus 2 is compared with the ChatChannel value, so tab order must match the
        // channel numbering offset by two; tab 3 reaches the private group only if PRIVATEMSG is
        // 5. Any other index leaves all groups hidden.
        if ((mTabView.GetCurrentIndex() + 2) == (int)ChatChannel.WORLDMSG)
        {
            mWorldChatGroup.OpenGroup();
        }
        else if ((mTabView.GetCurrentIndex() + 2) == (int)ChatChannel.SOCIETYMSG)
        {
            // Viewing a channel clears its unread flag before the badges below are set, so the
            // open channel never shows a badge.
            ChatData.SociliatyChatFlag = false;
            mSociatyChatGroup.OpenGroup();
        }
        else if ((mTabView.GetCurrentIndex() + 2) == (int)ChatChannel.CAMPMSG)
        {
            ChatData.BattleChatFlag = false;
            mBattleChatGroup.OpenGroup();
        }
        else if ((mTabView.GetCurrentIndex() + 2) == (int)ChatChannel.PRIVATEMSG)
        {
            ChatData.PrivateChatFlag = false;
            mPrivateChatGroup.OpenGroup();
        }


        // The main chat badge shows if any of the three flagged channels has unread messages; the
        // world channel has no flag.
        ChatFlag.gameObject.SetActive(ChatData.SociliatyChatFlag || ChatData.PrivateChatFlag || ChatData.BattleChatFlag);
        SocilityChatFlag.gameObject.SetActive(ChatData.SociliatyChatFlag);
        PrivateChatFlag.gameObject.SetActive(ChatData.PrivateChatFlag);
        BattleChatFlag.gameObject.SetActive(ChatData.BattleChatFlag);
    }

    void Update()
    {
        if (isPop)
        {
            m_fRefreshInterval += RealTime.deltaTime;
            if (m_fRefreshInterval >= m_nRefreshTime)
            {
                m_fRefreshInterval = 0;
                ChatData.RequestChatData();
            }
        }
        else
        {
            m_fRefreshInterval += RealTime.deltaTime;
            if (m_fRefreshInterval >= m_unPopRefreshTime)
            {
                m_fRefreshInterval = 0;
                ChatData.RequestChatData();
            }

        }

    }

    private void ChangeTab(int nIdx)
    {
        RefreshPanel();
    }

    public void OnClickClose()
    {
        if (isPop)
        {
            isPop = false;
            // from and to are set as in OnClickChat, so reversing slides from zero back to the
            // off-screen position.
            mTweenPosition.from = new Vector3(-1136f, 0, 0);
            mTweenPosition.to = Vector3.zero;
            mTweenPosition.duration = 0.5f;
            mTweenPosition.PlayReverse();
        }
    }

    public void OnClickChat()
    {
        if (!isPop)
        {   

            isPop = true;
            mTweenPosition.from = new UnityEngine.Vector3(-1136f, 0, 0);
            mTweenPosition.to = UnityEngine.Vector3.zero;
            mTweenPosition.duration = 0.5f;
            
            mTweenPosition.PlayForward();
            RefreshPanel();
        }
        
        // The first OnClickChat after each OnOpen requests data at once instead of waiting for the
        // poll; the flag is static, so all instances share it.
        if (isFirstShow)
        {
            ChatData.RequestChatData();
            isFirstShow = false;
        }

    }

    void OnEnable()
    {
        // Registered only while enabled, so the panel stops refreshing whenever its object is
        // deactivated.
        AddEventHandler(ChatDataEvent.ChatDataResponse.ToString(), RefreshPanel);
    }

    void OnDisable()
    {
        RemoveEventHandler(ChatDataEvent.ChatDataResponse.ToString(), RefreshPanel);
    }
	
}
