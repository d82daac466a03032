/*
 * After base handling, stores the parsed agree response and removes the accepted applicant from
 * the apply list by TargetID before raising the agree event.
 */
using SimpleJSON;

public class FriendAgreeDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        base.handleCorrect(pCodeState, pJsonNode);
        var data = FriendAgreeData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        FriendApplyListData.RemoveDataByID(data.TargetID);
        RaiseEvent(FriendEvent.FriendAgree.ToString(), new object[0]);
    }
}
