/*
 * Parses a defence log response, stores it in DataManager and raises the fight-log response event.
 */
using SimpleJSON;


public class DefendLogDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        var data = DefendLogData.ParseDefendLogData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        RaiseEvent(CompeteEvent.FightLogResponse.ToString(), new object[0]);
    }
}
