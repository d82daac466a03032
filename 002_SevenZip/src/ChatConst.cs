/// <summary>
/// Chat channel numbers starting at 1, the kinds of chat data event, and a callback that receives a
/// clicked ChatInfo.
/// </summary>
public enum ChatChannel
{
    SYSMSG = 1,
    WORLDMSG = 2,
    SOCIETYMSG = 3,
    CAMPMSG = 4,
    PRIVATEMSG = 5,
}

public enum ChatDataEvent
{
    ChatDataResponse,
    ChatDataSendFail,
    ChatBuyHorn,
}

public delegate void ClickChatItemDelegate(ChatInfo pData);
