/*
 * Replaces the stored ChatData with the parsed reply, then raises ChatDataResponse for listeners.
 */
using SimpleJSON;

//玩家聊天数据信息
public class ChatDataHandle : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		ChatData pChatData = ChatData.parseChatData(pJsonNode);
		DataManager.Instance.setData<ChatData>(pChatData);
		
		RaiseEvent(ChatDataEvent.ChatDataResponse.ToString());
	}
}
