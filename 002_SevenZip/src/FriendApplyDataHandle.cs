/*
 * After base handling, stores the parsed friend-apply response and raises the apply event so
 * listeners can read it.
 */
using SimpleJSON;

public class FriendApplyDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        base.handleCorrect(pCodeState, pJsonNode);

        var data = FriendApplyData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        RaiseEvent(FriendEvent.FriendApply.ToString(), new object[0]);
    }
}
