/*
 * Stores the parsed revenge request and raises the same arena-start event that a challenge request
 * raises.
 */
using SimpleJSON;

public class RequestRevengeDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        var data = RequestRevengeData.ParseRequestRevengeData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        RaiseEvent(BattleEvent.ArenaStart.ToString(), new object[0]);
    }
}
