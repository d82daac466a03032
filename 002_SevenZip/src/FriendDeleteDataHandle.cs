/*
 * After base handling, stores the parsed friend-delete response in DataManager and raises the
 * delete event for listeners.
 */
using SimpleJSON;
using UnityEngine;

public class FriendDeleteDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        base.handleCorrect(pCodeState, pJsonNode);
        var data = FriendDeleteData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        RaiseEvent(FriendEvent.FriendDelete.ToString(), new object[0]);
    }
}
