/*
 * Shows the camp chat list inside a battle chat panel, and lets the player send camp messages or
 * open a sender's role info. OpenGroup both opens the group and rebuilds it from DataManager's
 * stateChatList. The ChatDataResponse handler is registered only while the object is enabled, and
 * it reruns OpenGroup whenever chat data arrives. Rows are pooled in m_StateChatItems: existing
 * items are reused by index, new ones are cloned from the template and extras are hidden. When
 * GetMyCamp returns below zero, the rows are left as they are and sending is disabled behind a
 * tip.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleChatGroup : MonoNotifier
{
    #region Unity组件

    public UIPanel m_stateChatPanel;

    public UIInput m_stateMsg;
    public UILabel m_StateTips;
    public UIButton m_StateSend;

    public UITable mTable;
    /// <summary>
    /// Row template; OpenGroup deactivates it, so each clone made by AddChild has to be activated
    /// by hand.
    /// </summary>
    public GameObject mItemPrefab;

    // 阵营聊天
    private List<ChatItem> m_StateChatItems = new List<ChatItem>();

    #endregion

    #region Mono

	void OnEnable () 
	{
        AddEventHandler(ChatDataEvent.ChatDataResponse.ToString(), RefreshDataHandle);
	}
	
	void OnDisable () 
	{
        RemoveEventHandler(ChatDataEvent.ChatDataResponse.ToString(), RefreshDataHandle);
	}
    #endregion

    public void InitGroup(int pDepth)
    {
        m_stateChatPanel.depth = pDepth;
    }

    public void OpenGroup()
    {
        gameObject.SetActive(true);
        mItemPrefab.SetActive(false);

        m_stateChatPanel.GetComponent<UIScrollView>().ResetPosition();
        // 刷新界面
        int nMyCamp = DataManager.Instance.mRelicDefendData.GetMyCamp();
        // With no camp, the branch below disables input and sending and leaves the existing rows
        // untouched.
        if (nMyCamp >= 0)
        {
            m_StateTips.gameObject.SetActive(false);
            m_StateSend.isEnabled = true;
            m_stateMsg.enabled = true;

            List<ChatInfo> listInfo = DataManager.Instance.stateChatList;
            // Example: with 5 pooled rows and 7 messages, rows 0 to 4 are re-initialised and two
            // new rows are cloned and added to the pool. With 3 messages, rows 3 and 4 are hidden
            // by the loop below and kept for later reuse.
            for (int i = 0; i < listInfo.Count; i++)
            {
                if (i < m_StateChatItems.Count)
                {
                    ChatItem item = m_StateChatItems[i];
                    item.gameObject.SetActive(true);
                    item.Init(listInfo[i]);
                    item.OnClickItem = OnClickItemHandle;
                }
                else
                {
                    GameObject oItem = NGUITools.AddChild(mTable.gameObject, mItemPrefab);
                    oItem.SetActive(true);

                    ChatItem item = oItem.GetComponent<ChatItem>();
                    m_StateChatItems.Add(item);
                    item.Init(listInfo[i]);
                    item.OnClickItem = OnClickItemHandle;
                }
            }
            if (listInfo.Count < m_StateChatItems.Count)
            {
                for (int i = listInfo.Count; i < m_StateChatItems.Count; i++)
                {
                    m_StateChatItems[i].gameObject.SetActive(false);
                }
            }
            // The table is laid out again after rows were added, reused or hidden.
            mTable.Reposition();
        }
        else
        {
            m_StateTips.gameObject.SetActive(true);
            m_StateSend.isEnabled = false;
            m_stateMsg.enabled = false;
        }
    }

    public void CloseGroup()
    {
        gameObject.SetActive(false);
    }

    public void OnSendBtn()
    {
        ChatData.SendChat(ChatChannel.CAMPMSG, m_stateMsg.value, 0);
        m_stateMsg.value = string.Empty;
    }

    private void RefreshDataHandle(params object[] args)
    {
        OpenGroup();
    }

    public void OnClickItemHandle(ChatInfo pChatInfo)
    {
        // Only positive player IDs open role info, and that window is placed 12 depths above the
        // chat panel so it draws over it.
        if (pChatInfo.playerID > 0)
        {
            RoleInfoPanel rip = UIWindowManager.Instance.OpenWindow(WindowID.RoleInfoPanel,
                pChatInfo.playerID) as RoleInfoPanel;
            rip.myPanel.depth = ChatPanel.GetChatPanel().myPanel.depth + 12;
        }
    }
}
