/*
 * Stores the parsed challenge request and raises the arena-start event, which a revenge request
 * also raises.
 */
using SimpleJSON;

public class RequestChallengeDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        var data = RequestChallengeData.ParseRequestChallengeData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        RaiseEvent(BattleEvent.ArenaStart.ToString(), new object[0]);
    }
}
