/*
 * After base handling, parses the friend-list info response, stores it in DataManager and raises
 * the list-info event for views.
 */
using SimpleJSON;
using UnityEngine;

public class FriendListInfoDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        base.handleCorrect(pCodeState, pJsonNode);
        var data = FriendListInfoData.ParseFriendListData(pJsonNode);

        Singleton<DataManager>.Instance.setData(data);

        RaiseEvent(FriendEvent.FriendListInfo.ToString(), new object[0]);
    }
}
