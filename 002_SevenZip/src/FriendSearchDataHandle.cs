/*
 * After base handling, stores the parsed search result in DataManager and raises the search event
 * for the view.
 */
using SimpleJSON;

public class FriendSearchDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        base.handleCorrect(pCodeState, pJsonNode);
        var data = FriendSearchData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        RaiseEvent(FriendEvent.FriendSearch.ToString(), new object[0]);
    }
}
