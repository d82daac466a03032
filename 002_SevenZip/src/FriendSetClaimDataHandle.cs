/*
 * After base handling, stores the parsed set-claim response and mirrors its receive time and
 * claims into the stored FriendViewClaimData. It then logs and raises the set-claim event.
 */
using SimpleJSON;
using UnityEngine;

public class FriendSetClaimDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        base.handleCorrect(pCodeState, pJsonNode);
        var data = FriendSetClaimData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);

        var pData = Singleton<DataManager>.Instance.getData<FriendViewClaimData>();
        pData.ReceiveTime = data.ReceiveTime;
        // Clearing before AddRange replaces the old claims instead of appending to them.
        pData.ClaimList.Clear();
        pData.ClaimList.AddRange(data.ClaimList);

		Debug.Log ("FriendSetClaimDataHandle");       
        RaiseEvent(FriendEvent.FriendSetClaim.ToString(), new object[0]);
    }
}
