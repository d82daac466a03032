/*
 * After base handling, stores the parsed friend-battle result and raises the fight-end event so
 * battle listeners can read it.
 */
using SimpleJSON;
using UnityEngine;

public class FriendFightResultDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        base.handleCorrect(pCodeState, pJsonNode);
        var data = FriendFightResultData.ParseData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        RaiseEvent(BattleEvent.FriendFightEnd.ToString(), new object[0]);
    }
}
