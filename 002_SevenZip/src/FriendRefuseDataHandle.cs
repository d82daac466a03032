/*
 * After base handling, stores the parsed refuse response and removes the refused applicant from
 * the apply list by TargetID, then raises the refuse event.
 */
using SimpleJSON;

public class FriendRefuseDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        base.handleCorrect(pCodeState, pJsonNode);
        var data = FriendRefuseData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        FriendApplyListData.RemoveDataByID(data.TargetID);
        RaiseEvent(FriendEvent.FriendRefuse.ToString(), new object[0]);
    }
}
