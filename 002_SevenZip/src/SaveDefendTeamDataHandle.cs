/*
 * Stores the parsed save response, writes its defend hero list and combat value into the
 * competition data, then raises the save response event.
 */
using SimpleJSON;

public class SaveDefendTeamDataHandle : BaseDataHandler
{
    protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
    {
        var data = SaveDefendTeamData.ParseSaveDefendTeamData(pJsonNode);
        Singleton<DataManager>.Instance.setData(data);
        PlayerCompeteData.UpdateDefendTeam(data.DefendHeroList,data.CombatValue);
        RaiseEvent(CompeteEvent.SaveDefendTeamResponse.ToString(), new object[0]);
    }

}
