/*
 * Keeps the chat histories in four lists owned by DataManager. parseChatData routes each incoming
 * ChatInfo to the world, society, camp or private list, then sorts each list and caps its length.
 * ChatInfo builds the JSON for outgoing messages and parses incoming ones, folding system messages
 * into the world channel. Static flags record that new society, camp or private messages arrived,
 * and nothing here clears them. A horn purchase reply updates the bag, subtracts diamond costs
 * from the current player details and raises PlayerDetailEvent.
 */
using System.Collections.Generic;
using UnityEngine;


public class ChatData : BaseData
{

    /// <summary>
    /// Set by parseChatData when society messages arrive; the three flags are only ever set to true
    /// here, and world messages set none of them.
    /// </summary>
    public static bool SociliatyChatFlag = false;
    public static bool PrivateChatFlag;
    public static bool BattleChatFlag;

    /// <summary>
    /// Per-channel cap applied by TrimChat after each parse.
    /// </summary>
    public const int MaxChatCount = 50;
    
    public static void RequestChatData()
    {
        Singleton<NetworkManager>.Instance.sendData(CMDs.CHAT_REFRESH, null);
    }

    //公会聊天和战场聊天没有targetID
    public static void SendChat(ChatChannel channel, string msg, long targetID = 0)
    {
        Singleton<NetworkManager>.Instance.sendData(CMDs.CHAT_SEND, ChatInfo.GetChatJson(channel, msg, targetID));
    }

    public static void BuyHorn()
    {
        SimpleJSON.JSONClass data = new SimpleJSON.JSONClass();
        // Buys a fixed item id with a count of 10 through BUY_ITEM.
        data["itemId"] = (int)20000302;
        data["itemCount"] = (int)10;
        Singleton<NetworkManager>.Instance.sendData(CMDs.BUY_ITEM, data);
    }
    
    /// <summary>
    /// Adds each incoming message to its channel's shared list in DataManager. Each list is then
    /// sorted newest first, and the entries past MaxChatCount, the oldest, are dropped.
    /// </summary>
    public static ChatData parseChatData(SimpleJSON.JSONNode pJsonNode)
    {
        ChatData tData = new ChatData();
        // When chatDataList is null no messages are added, but the sort and trim below still run
        // on the existing lists.
        SimpleJSON.JSONArray tJsonArr = (SimpleJSON.JSONArray)pJsonNode["chatDataList"];
        if (tJsonArr != null)
        {
            foreach (SimpleJSON.JSONNode tJsonNode in tJsonArr.Childs)
            {
                ChatInfo info = ChatInfo.ParseJson(tJsonNode);
                // Messages on any other channel are dropped; SYSMSG never arrives here because
                // ChatInfo.ParseJson turns it into WORLDMSG.
                switch (info.channel)
                {
                    case ChatChannel.WORLDMSG:
                        Singleton<DataManager>.Instance.worldChatList.Add(info);
                        break;
                    case ChatChannel.SOCIETYMSG:
                        SociliatyChatFlag = true;
                        Singleton<DataManager>.Instance.sociatyChatList.Add(info);
                        break;
                    case ChatChannel.CAMPMSG:
                        BattleChatFlag = true;
                        Singleton<DataManager>.Instance.stateChatList.Add(info);
                        break;
                    case ChatChannel.PRIVATEMSG:
                        PrivateChatFlag = true;
                        Singleton<DataManager>.Instance.privateChatList.Add(info);
                        break;
                    default:
                        break;
                }
            }
        }

		// The lists are sorted newest first, so after this index 0 holds the newest message.
		Singleton<DataManager>.Instance.worldChatList.Sort(SortChat);
		Singleton<DataManager>.Instance.sociatyChatList.Sort(SortChat);
		Singleton<DataManager>.Instance.stateChatList.Sort(SortChat);
		Singleton<DataManager>.Instance.privateChatList.Sort(SortChat);

		// Trimming must follow sorting so that the entries cut off past index 50 are the oldest
		// ones.
		TrimChat(Singleton<DataManager>.Instance.worldChatList);
		TrimChat(Singleton<DataManager>.Instance.sociatyChatList);
		TrimChat(Singleton<DataManager>.Instance.stateChatList);
		TrimChat(Singleton<DataManager>.Instance.privateChatList);

        return tData;
    }

	/// <summary>
	/// Applies a horn purchase reply: the bought item updates the bag entry with the same itemId or
	/// is added as new, and each cost in costResourceList is applied to the current
	/// PlayerDetailData.
	/// </summary>
	public static void parseBuyHorn(SimpleJSON.JSONNode pJsonNode)
	{
        Debug.Log(pJsonNode.ToString());
        SimpleJSON.JSONNode nodeItem = pJsonNode["itemList"];
        if (nodeItem != null)
        {
            BagItemData item = BagItemData.ParseJson(nodeItem);
            // The lookup by itemId decides between UpdateItem for an owned item and AddItem for a
            // new one.
            BagItemData tempItem = BagData.getBagItemData(item.itemId);
            if (tempItem != null)
            {
                BagData.UpdateItem(item);
            }
            else
            {
                BagData.AddItem(item);
            }
        }

        SimpleJSON.JSONArray arrayCost = (SimpleJSON.JSONArray)pJsonNode["costResourceList"];
        if (arrayCost != null)
        {
            PlayerDetailData playerDetail = PlayerDetailData.getCurrent();
            foreach (SimpleJSON.JSONNode jsonResource in arrayCost)
            {
                ResourceData resource = ResourceData.ParseJson(jsonResource);
                // Only diamond costs change local state; every other resource type is parsed and
                // left alone.
                switch (resource.Type)
                {
                    case ResourceType.PlayerExp:
                        break;
                    case ResourceType.HeroExp:
                        break;
                    case ResourceType.Gold:
                        break;
                    case ResourceType.Diamond:
                        playerDetail.diamond -= resource.Value1;
                        break;
                    case ResourceType.Energy:
                        break;
                    case ResourceType.Honour:
                        break;
                    case ResourceType.Contribution:
                        break;
                    case ResourceType.Item:
                        break;
                    case ResourceType.Hero:
                        break;
                    case ResourceType.BattleFieldFeat:
                        break;
                    case ResourceType.VIPExp:
                        break;
                }
            }

            // Raised once, after all costs are applied, and only when a cost list was present.
            NotifyManager.RaiseEvent(PlayerDataEvent.PlayerDetailEvent.ToString());
        }
	}

	/// <summary>
	/// Cuts everything from index MaxChatCount on: with 57 entries, RemoveRange(50, 7) drops
	/// indexes 50 through 56 and leaves 50.
	/// </summary>
	private static void TrimChat(List<ChatInfo> pList)
	{
		if (pList.Count > MaxChatCount)
		{
			pList.RemoveRange(MaxChatCount, pList.Count - MaxChatCount);
		}
	}

	/// <summary>
	/// Negating the ascending comparison sorts by createTime in descending order: a at 100 and b at
	/// 200 compare to -1, which negates to 1, so b comes first.
	/// </summary>
	public static int SortChat(ChatInfo a, ChatInfo b)
	{
		return -a.createTime.CompareTo(b.createTime);
	}
}

public class ChatInfo : BaseData
{
	public ChatChannel channel;
	public string chatMsg;
	public string chatSendTime;
	public int ChatIndex;
	public long createTime;
	
	public long playerID;
	public int vipLevel;
	public int playerLevel;
	public string playerName;
    public string playerAvatar;
	
	public long targetID;
	public int targetVipLevel;
	public int targetLevel;
	public string targetName;
    public string targetAvatar;

    /// <summary>
    /// Builds the CHAT_SEND payload from the channel's integer value and the text; tarPlayerId is
    /// added only for private messages.
    /// </summary>
    public static SimpleJSON.JSONClass GetChatJson(ChatChannel channel, string msg, long target)
    {
        SimpleJSON.JSONClass data = new SimpleJSON.JSONClass();
        data["chatChannel"] = (int)channel;
        data["content"] = msg;
        if (channel == ChatChannel.PRIVATEMSG)
        {
            data["tarPlayerId"] = target;
        }

        return data;
    }

    public static ChatInfo ParseJson(SimpleJSON.JSONNode pJsonNode)
    {
        ChatInfo info = new ChatInfo();
        // The integer is cast straight to ChatChannel, so a value with no named member passes
        // through unchanged.
        info.channel = (ChatChannel)(int)pJsonNode["chatChannel"];
		info.chatMsg = pJsonNode["content"].Value;
		info.chatSendTime = pJsonNode["time"].Value;
		info.ChatIndex = (int)pJsonNode["chatId"];
		info.createTime = (long)pJsonNode["createtime"];
        int type = (int)pJsonNode["type"];
        // System messages are remapped to the world channel before the switch, so they take the
        // world branch here and land in the world list in parseChatData.
        if (info.channel == ChatChannel.SYSMSG)
        {
            info.channel = ChatChannel.WORLDMSG;
        }

        switch (info.channel)
        {
            case ChatChannel.WORLDMSG:
            case ChatChannel.SOCIETYMSG:
            case ChatChannel.CAMPMSG:
                // A type of 0 marks a message from a player, and its sender fields are read; any
                // other type shows the localized SYSTEM text as the name and leaves the sender id
                // at 0.
                if (type == 0)
                {
					info.playerID = (long)pJsonNode["srcPlayerId"];
					info.vipLevel = (int)pJsonNode["srcVipLevel"];
					info.playerLevel = (int)pJsonNode["srcPlayerLevel"];
					info.playerName = pJsonNode["srcPlayerName"].Value;
					info.playerAvatar = (string)pJsonNode["srcPlayerAvatar"];
                }
                else
                {
                    info.playerName = Localization.Get("SYSTEM");
                }

                break;
            case ChatChannel.PRIVATEMSG:
                // A private message with a nonzero type keeps every sender and target field at its
                // default, so playerName stays null.
                if (type == 0)
                {
					info.playerID = (long)pJsonNode["srcPlayerId"];
					info.vipLevel = (int)pJsonNode["srcVipLevel"];
					info.playerLevel = (int)pJsonNode["srcPlayerLevel"];
					info.playerName = pJsonNode["srcPlayerName"].Value;
					info.playerAvatar = (string)pJsonNode["srcPlayerAvatar"];
					info.targetID = (long)pJsonNode["tarPlayerId"];
					info.targetVipLevel = (int)pJsonNode["tarVipLevel"];
					info.targetLevel = (int)pJsonNode["tarPlayerLevel"];
					info.targetName = pJsonNode["tarPlayerName"].Value;
					info.targetAvatar = (string)pJsonNode["tarPlayerAvatar"];
                }
                break;
        }
        return info;
    }
}
