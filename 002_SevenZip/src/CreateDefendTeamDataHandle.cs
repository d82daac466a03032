/*
 * Stores a parsed defend-team creation response and merges it into the player's competition data,
 * then raises the creation response event.
 */
using SimpleJSON;

public class CreateDefendTeamDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        var data = CreateDefendTeamData.ParseCreateDefendTeamData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        PlayerCompeteData.UpdatePlayerCompeteData(data);
        RaiseEvent(CompeteEvent.CreateDefendTeamResponse.ToString(), new object[0]);
    }


}
