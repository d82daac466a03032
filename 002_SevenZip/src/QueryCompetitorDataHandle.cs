/*
 * On success, stores the parsed competitor data and raises the query response event.
 */
using SimpleJSON;

public class QueryCompetitorDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        var data = QueryCompetitorData.ParseQueryCompetitorData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        RaiseEvent(CompeteEvent.QueryCompetitorDataResponse.ToString(), new object[0]);
    }

    protected override void handlerError(int pCodeState, JSONNode pJsonNode)
    {
        base.handlerError(pCodeState, pJsonNode);
        // After base error handling, the wait dialog and the competitor info panel are closed for
        // every error code.
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.CompetitorInfoPanel, false);
    }
}
