/*
 * Handles a challenger-list response by closing the wait dialog, storing the parsed list and
 * setting the gold total before raising the response event.
 */
using SimpleJSON;

public class ChallengerListDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait, false);
        var data = ChallengerListData.ParseChallengePlayerList(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        // The new list is also copied onto the stored PlayerCompeteData, so readers of that object
        // see it.
        var pData = Singleton<DataManager>.Instance.getData<PlayerCompeteData>();
        pData.ChallengeList = data.ChallengeList;
        ResourceData.UpdatePlayerResource(PlayerAttributeType.Gold, data.tGolden);
        RaiseEvent(CompeteEvent.ChallengerListDataResponse.ToString(), new object[0]);
    }
}
