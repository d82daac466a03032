/*
 * After base handling, stores the parsed claim-view response in DataManager and raises the
 * view-claim event for listeners.
 */
using SimpleJSON;
using UnityEngine;

public class FriendViewClaimDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        base.handleCorrect(pCodeState, pJsonNode);
        var data = FriendViewClaimData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);

        RaiseEvent(FriendEvent.FriendViewClaim.ToString(), new object[0]);
    }
}
