/*
 * Shows private chat messages in a pooled list and sends messages to one chosen recipient. The
 * recipient is stored by the two-argument OpenGroup and kept across refreshes. Clicking one's own
 * message retargets to its recipient, while clicking another player's opens their role info. Data
 * responses reopen the group with the current target.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class PrivateChatGroup : MonoNotifier {

    public UIPanel mPrivateChatPanel;
    public UIInput mPrivateMsg;
    public UILabel mPrivateTips;
    public UIButton mPrivateSend;

    public UILabel mTitleLable;
    
    public UITable mTable;

    public GameObject mItemPrefab;
    public UILabel TargetNameLabel;
    /// <summary>
    /// Row pool: rows are cloned from the prefab only when the list grows, and are hidden, never
    /// destroyed, when it shrinks.
    /// </summary>
    private List<ChatItem> m_PrivateChatItems = new List<ChatItem>();

    /// <summary>
    /// Zero or less means no recipient: sending is refused and the "To:" label is hidden.
    /// </summary>
    private long mTargetId;
    private string mTargetName;

    void OnEnable()
    {
        AddEventHandler(ChatDataEvent.ChatDataResponse.ToString(), RefreshDataHandle);
    }

    void OnDisable()
    {
        RemoveEventHandler(ChatDataEvent.ChatDataResponse.ToString(), RefreshDataHandle);
    }

    public void InitGroup(int pDepth){
        mPrivateChatPanel.depth = pDepth;
    }

    public void OpenGroup(){
        gameObject.SetActive(true);

        // The prefab sits in the table and is hidden so it does not show as an extra row; clones
        // are activated explicitly.
        mItemPrefab.SetActive(false);
        mPrivateChatPanel.GetComponent<UIScrollView>().ResetPosition();

        List<ChatInfo> chatList = Singleton<DataManager>.Instance.privateChatList;
        if (chatList.Count > 0) {
            mPrivateTips.gameObject.SetActive(false);
           
            for (int i = 0; i < chatList.Count; ++i) {

                // Existing rows are reused by index; with 5 rows and 7 messages, rows 0 to 4 are
                // refilled and two new rows are added.
                if (i < m_PrivateChatItems.Count) {
                    ChatItem item = m_PrivateChatItems[i];
                    item.gameObject.SetActive(true);
                    item.Init(chatList[i]);
                    item.OnClickItem = OnClickItemHandle;
                }
                else {
                    GameObject childItem = NGUITools.AddChild(mTable.gameObject, mItemPrefab);
                    childItem.SetActive(true);

                    ChatItem item = childItem.GetComponent<ChatItem>();
                    m_PrivateChatItems.Add(item);
                    item.Init(chatList[i]);
                    item.OnClickItem = OnClickItemHandle;
                }
            }

            // With 3 messages and 7 rows, rows 3 to 6 are hidden.
            if (chatList.Count < m_PrivateChatItems.Count) {
                for (int i = chatList.Count; i < m_PrivateChatItems.Count; ++i) {
                    m_PrivateChatItems[i].gameObject.SetActive(false);
                }
            }

            mTable.Reposition();
        }
        else {
            mPrivateTips.gameObject.SetActive(true);
            for (int i = 0; i < m_PrivateChatItems.Count; ++i) {
                m_PrivateChatItems[i].gameObject.SetActive(false);
            }
        }

        if (mTargetId > 0) {
            TargetNameLabel.gameObject.SetActive(true);
            TargetNameLabel.text = "To:" + mTargetName;
            // A chosen recipient hides the empty-list tip even when there are no messages.
            mPrivateTips.gameObject.SetActive(false);
        }
        else {
            TargetNameLabel.gameObject.SetActive(false);
            TargetNameLabel.text = string.Empty;
        }

        
    }

    public void OpenGroup(long pTargetId, string pTargetName) {
        mTargetId = pTargetId;
        mTargetName = pTargetName;

        OpenGroup();
    }

    public void CloseGroup(){
        gameObject.SetActive(false);
    }

    public void OnSendBtn(){
        if (mTargetId > 0) {
            // Sends the input text as a private message to mTargetId, then clears the field.
            ChatData.SendChat(ChatChannel.PRIVATEMSG, mPrivateMsg.value, mTargetId);
            mPrivateMsg.value = string.Empty;
        }
        else {
            Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipNomal, new object[]{Localization.Get("SelectChatTarget")});
        }
    }

    void RefreshDataHandle(params object[] args)
    {
        OpenGroup(mTargetId, mTargetName);
    }

    public void OnClickItemHandle(ChatInfo pChatInfo) {
        if (pChatInfo.playerID == PlayerDetailData.getCurrent().playerID) {
            // Clicking one's own message switches the recipient to whoever that message was sent
            // to.
            OpenGroup(pChatInfo.targetID, pChatInfo.targetName);
        }
        else {
            // Messages with playerID 0 ignore clicks; others open role info 12 above the chat
            // panel so it draws over the groups.
            if (pChatInfo.playerID > 0) {
                RoleInfoPanel panel = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RoleInfoPanel, pChatInfo.playerID) as RoleInfoPanel;
                panel.myPanel.depth = ChatPanel.GetChatPanel().myPanel.depth + 12;
            }
        }
    }

}
