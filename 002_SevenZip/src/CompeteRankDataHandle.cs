/*
 * Parses a competition-rank response, stores it in DataManager and raises the rank response event
 * for listeners.
 */
using SimpleJSON;

public class CompeteRankDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        var data = CompeteRankData.ParseCompeteRankData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        RaiseEvent(CompeteEvent.CompeteRankDataResponse.ToString(), new object[0]);
    }
}
