/*
 * Hands the horn purchase reply to ChatData.parseBuyHorn without storing a result, then raises
 * ChatBuyHorn.
 */
using SimpleJSON;

//玩家聊天数据信息
public class ChatBuyHornHandle : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		ChatData.parseBuyHorn( pJsonNode);
		
		RaiseEvent(ChatDataEvent.ChatBuyHorn.ToString());
	}
}
