/*
 * After base handling, closes the wait dialog and raises the send-message event; the response body
 * is not parsed here.
 */
using SimpleJSON;
using UnityEngine;

public class FriendSendMsgDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        base.handleCorrect(pCodeState, pJsonNode);

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        RaiseEvent(FriendEvent.FriendSendMsg.ToString(), new object[0]);
    }
}
