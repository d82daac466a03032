/*
 * Stores parsed competition data and raises its response event, then closes the wait dialog.
 */
using SimpleJSON;

public class PlayerCompeteDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        var data = PlayerCompeteData.ParsePlayerCompeteData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        RaiseEvent(CompeteEvent.PlayerCompeteDataResponse.ToString(), new object[0]);
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
    }

    protected override void handlerError(int pCodeState, JSONNode pJsonNode)
    {
        base.handlerError(pCodeState, pJsonNode);
        // For code 99, the base error handling runs first and the create-defend-team event is
        // raised afterwards; other codes get only the base handling.
        if (pCodeState == 99) RaiseEvent(CompeteEvent.CreateDefendTeam.ToString(), new object[0]);
    }
}
