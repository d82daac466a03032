/*
 * After base handling, closes the wait dialog, then parses and stores the pending
 * friend-application list. It raises the apply-list event last, so views refresh from the stored
 * data.
 */
using SimpleJSON;
using UnityEngine;

public class FriendApplyListDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        base.handleCorrect(pCodeState, pJsonNode);
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        var data = FriendApplyListData.ParseFriendListData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        RaiseEvent(FriendEvent.FriendApplyList.ToString(), new object[0]);
    }
}
