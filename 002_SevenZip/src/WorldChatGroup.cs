/*
 * World channel view that fills a pooled list from the world chat list and shows how many of item
 * 20000302 the player holds. Sending needs at least one of that item; with none, a confirm dialog
 * offers to buy one. A buy event refreshes the count label.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldChatGroup : MonoNotifier {

    public UIPanel m_worldChatPanel;
    public UIInput m_worldMsg;

    public UITable mTable;

    public GameObject mItemPrefab;
    
    /// <summary>
    /// Pooled rows, cloned only when the message count exceeds the pool and hidden when it falls.
    /// </summary>
    private List<ChatItem> m_WorldChatItems = new List<ChatItem>();

    /*
     * 世界聊天
     */
    public UILabel HornCountLabel;

    void OnEnable()
    {
        AddEventHandler(ChatDataEvent.ChatDataResponse.ToString(), RefreshDataHandle);
        AddEventHandler(ChatDataEvent.ChatBuyHorn.ToString(), RefreshHorn);

    }

    void OnDisable()
    {
        RemoveEventHandler(ChatDataEvent.ChatDataResponse.ToString(), RefreshDataHandle);
        RemoveEventHandler(ChatDataEvent.ChatBuyHorn.ToString(), RefreshHorn);
    }

    public void InitGroup(int pDepth) {
        m_worldChatPanel.depth = pDepth;
    }

    public void OpenGroup() {
        gameObject.SetActive(true);

        mItemPrefab.SetActive(false);
        // The scroll view position is reset before the rows are refilled.
        m_worldChatPanel.GetComponent<UIScrollView>().ResetPosition();


        List<ChatInfo> chatList = Singleton<DataManager>.Instance.worldChatList;
        for (int i = 0; i < chatList.Count; ++i) {

            if (i < m_WorldChatItems.Count) {
                ChatItem item = m_WorldChatItems[i];
                item.gameObject.SetActive(true);
                item.Init(chatList[i]);
                item.OnClickItem = OnClickItemHandle;
            }
            else {
                GameObject childItem = NGUITools.AddChild(mTable.gameObject, mItemPrefab);
                childItem.SetActive(true);

                ChatItem item = childItem.GetComponent<ChatItem>();
                m_WorldChatItems.Add(item);
                item.Init(chatList[i]);
                item.OnClickItem = OnClickItemHandle;
            }
        }

        // With 2 messages and 6 rows, rows 2 to 5 are hidden.
        if (chatList.Count < m_WorldChatItems.Count) {
            for (int i = chatList.Count; i < m_WorldChatItems.Count; ++i) {
                m_WorldChatItems[i].gameObject.SetActive(false);
            }
        }

        mTable.Reposition();

        // The item count is refreshed on every open and data response, not only on a buy event.
        RefreshHorn();   
        
    }

    public void CloseGroup() {
        gameObject.SetActive(false);
    }

    public void OnSendBtn() {
        // Empty input does nothing, and no item is spent.
        if (m_worldMsg.value != string.Empty) {
            // With a count of 0 nothing is sent and the buy dialog opens instead; the typed text
            // stays in the field.
            if (BagData.GetItemCount(20000302) <= 0) {
                OnClickHorn();
            }
            else {
                BagItemData bagItem = BagData.getBagItemData(20000302);
                if (bagItem != null && bagItem.itemCount > 0) {
                    // The local bag record's count is lowered by one before the send request is
                    // issued.
                    bagItem.itemCount--;
                }
                ChatData.SendChat(ChatChannel.WORLDMSG, m_worldMsg.value, 0);
                m_worldMsg.value = string.Empty;
            }
        }
    }

    void RefreshHorn(params object[] args){
        HornCountLabel.text = BagData.GetItemCount(20000302).ToString();
    }

    void OnBuyHorn(int result) {
        // Only a result of 1 from the yes/no dialog sends the buy request.
        if (result == 1) {
            ChatData.BuyHorn();
        }
    }

    public void OnClickHorn() {
        DlgYesNoUIData yesnoData = new DlgYesNoUIData(OnBuyHorn, Localization.Get("HornTitle"),
                                                                         Localization.Get("SureBuyHorn"), DlgYesNoType.YesNo);
        Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.DlgTipYesNo, yesnoData);
    }

    void RefreshDataHandle(params object[] args)
    {
        OpenGroup();
    }

    public void OnClickItemHandle(ChatInfo pChatInfo) {
        // Rows with playerID 0 ignore clicks; others open role info 12 above the chat panel.
        if (pChatInfo.playerID > 0) {
            RoleInfoPanel panel = Singleton<UIWindowManager>.Instance.OpenWindow(WindowID.RoleInfoPanel, pChatInfo.playerID) as RoleInfoPanel;
            panel.myPanel.depth = ChatPanel.GetChatPanel().myPanel.depth + 12;
        }
    }
}
