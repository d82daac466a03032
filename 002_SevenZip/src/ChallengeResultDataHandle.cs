/*
 * On success, stores the parsed arena challenge result and raises the arena-end and task-change
 * events. On error code -8 it raises the arena-error event in place of the base error handling;
 * other codes go to the base.
 */
using SimpleJSON;
using UnityEngine;

public class ChallengeResultDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        var data = ChallengeResultData.ParseChallengeResulteData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        RaiseEvent(BattleEvent.ArenaEnd.ToString(), new object[0]);
        RaiseEvent(TaskEvent.TaskChange.ToString(), new object[0]);
    }

    protected override void handlerError(int pCodeState, JSONNode pJsonNode)
    {
        if (pCodeState == -8) RaiseEvent(BattleEvent.ArenaError.ToString(), new object[0]);
        else base.handlerError(pCodeState, pJsonNode);
    }

}
