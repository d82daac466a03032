/*
 * Starts a friend battle. On success it stores the parsed fight data and raises the fight-start
 * event.
 */
using SimpleJSON;
using UnityEngine;

public class FriendFightDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        base.handleCorrect(pCodeState, pJsonNode);
        var data = FriendFightData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        RaiseEvent(BattleEvent.FriendFightStart.ToString(), new object[0]);
    }

    protected override void handlerError(int pCodeState, JSONNode pJsonNode)
    {
        // Code -8 raises the friend-fight error event in place of the base error handling; every
        // other code goes to the base.
        if (pCodeState == -8) RaiseEvent(BattleEvent.FriendFighError.ToString(), new object[0]);
        else base.handlerError(pCodeState, pJsonNode);
    }
}
