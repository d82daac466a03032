/*
 * After base handling, stores the parsed list of recommended friends and raises the recommend-list
 * event, so views read the stored data.
 */
using SimpleJSON;
using UnityEngine;

public class FriendRecommendListDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        base.handleCorrect(pCodeState, pJsonNode);
        var data = FriendRecommendListData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);

        RaiseEvent(FriendEvent.FriendRecommendList.ToString(), new object[0]);
    }
}
