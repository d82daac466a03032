/*
 * Guild channel view: when the player has a guild it fills a pooled list from the guild chat list
 * and enables sending; otherwise it shows a tip and disables the input and send button. Clicking
 * another player's row opens their role info, and data responses rebuild the list while the group
 * is active.
 */
using System.Collections.Generic;
using UnityEngine;

public class SociatyChatGroup : MonoNotifier {

    public UIPanel m_sociatyChatPanel;
    public UIInput m_sociatyMsg;

    public UITable mTable;

    public GameObject mItemPrefab;
    public UILabel m_SocialityTips;
    public UIButton m_SocialitySend;

    private List<ChatItem> m_SociatyChatItems = new List<ChatItem>();


    void OnEnable()
    {
        AddEventHandler(ChatDataEvent.ChatDataResponse.ToString(), RefreshDataHandle);
    }

    void OnDisable()
    {
        RemoveEventHandler(ChatDataEvent.ChatDataResponse.ToString(), RefreshDataHandle);
    }

    public void InitGroup(int pDepth){
        m_sociatyChatPanel.depth = pDepth;
    }

    public void OpenGroup(){
        gameObject.SetActive(true);

        mItemPrefab.SetActive(false);
        m_sociatyChatPanel.GetComponent<UIScrollView>().ResetPosition();

        PlayerDetailData detail = PlayerDetailData.getCurrent();
        // A guildID of 0 or less is treated as no guild.
        if (detail.guildID > 0) {
            m_SocialityTips.gameObject.SetActive(false);
            m_SocialitySend.isEnabled = true;
            m_sociatyMsg.enabled = true;

            List<ChatInfo> chatList = Singleton<DataManager>.Instance.sociatyChatList;
            for (int i = 0; i < chatList.Count; ++i) {

                // Rows are reused by index, and new ones cloned from the hidden prefab only when
                // the list is longer than the pool.
                if (i < m_SociatyChatItems.Count) {
                    ChatItem item = m_SociatyChatItems[i];
                    item.gameObject.SetActive(true);
                    item.Init(chatList[i]);
                    item.OnClickItem = OnClickItemHandle;
                }
                else {
                    GameObject childItem = NGUITools.AddChild(mTable.gameObject, mItemPrefab);
                    childItem.SetActive(true);

                    ChatItem item = childItem.GetComponent<ChatItem>();
                    m_SociatyChatItems.Add(item);
                    item.Init(chatList[i]);
                    item.OnClickItem = OnClickItemHandle;
                }
            }

            // Rows beyond the message count are hidden rather than destroyed, so they can be
            // refilled on the next refresh.
            if (chatList.Count < m_SociatyChatItems.Count) {
                for (int i = chatList.Count; i < m_SociatyChatItems.Count; ++i) {
                    m_SociatyChatItems[i].gameObject.SetActive(false);
                }
            }


            mTable.Reposition();
        }
        else {
            m_SocialityTips.gameObject.SetActive(true);
            m_SocialitySend.isEnabled = false;
            m_sociatyMsg.enabled = false;
        }
    }

    public void CloseGroup(){
        gameObject.SetActive(false);
    }

    public void OnSendBtn(){
        // Guild messages carry no target, so 0 is passed; the input is cleared right after the
        // request.
        ChatData.SendChat(ChatChannel.SOCIETYMSG, m_sociatyMsg.value, 0);        
        m_sociatyMsg.value = string.Empty;       
    }

    void RefreshDataHandle(params object[] args)
    {
        OpenGroup();
    }

    public void OnClickItemHandle(ChatInfo pChatInfo) {
        // Rows with playerID 0 ignore clicks; the role info panel is raised 12 above the chat
        // panel.
        if (pChatInfo.playerID > 0) {
            RoleInfoPanel panel = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RoleInfoPanel, pChatInfo.playerID) as RoleInfoPanel;
            panel.myPanel.depth = ChatPanel.GetChatPanel().myPanel.depth + 12;
        }
    }

}
