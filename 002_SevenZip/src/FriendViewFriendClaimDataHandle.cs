/*
 * After base handling, stores the parsed friend-claim view, whose present count send-item handling
 * later increments. It then raises the view-friend-claim event.
 */
using SimpleJSON;
using UnityEngine;

public class FriendViewFriendClaimDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        base.handleCorrect(pCodeState, pJsonNode);
        var data = FriendViewFriendClaimData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);

        RaiseEvent(FriendEvent.FriendViewFriendClaim.ToString(), new object[0]);
    }
}
