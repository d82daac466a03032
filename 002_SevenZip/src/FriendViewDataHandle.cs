/*
 * After base handling, stores the parsed friend-view response in DataManager and raises the
 * friend-view event for listeners.
 */
using SimpleJSON;
using UnityEngine;

public class FriendViewDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        base.handleCorrect(pCodeState, pJsonNode);
        var data = FriendViewData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);

        RaiseEvent(FriendEvent.FriendView.ToString(), new object[0]);
    }
}
