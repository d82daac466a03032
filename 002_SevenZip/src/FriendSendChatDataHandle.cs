/*
 * Passes a successful send-chat response straight to the base handler.
 */
using SimpleJSON;
using UnityEngine;

public class FriendSendChatDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        base.handleCorrect(pCodeState, pJsonNode);
    }
}
