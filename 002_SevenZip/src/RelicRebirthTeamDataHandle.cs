/// <summary>
/// Applies a team-rebirth reply. It stores the reply, refreshes both teams' hero states and rebirth
/// timers, passes the reply's gold and diamond values to UpdatePlayerResource and then raises the
/// rebirth event.
/// </summary>
public class RelicRebirthTeamDataHandle : BaseDataHandler {
	
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		RelicRebirthTeamData data = RelicRebirthTeamData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.mRelicDefendData.mRelicRebirthTeamData = data;
		
		ViewRelicTeamData.UpdateTeamStateList(data.Team1HeroStateList,data.Team2HeroStateList);
		ViewRelicBattleInfoData.UpdateReBirthTime(data.Team1RebirthTime,data.Team1RebirthColdTime,data.Team2RebirthTime,data.Team2RebirthColdTime);
		ResourceData.UpdatePlayerResource(PlayerAttributeType.Gold,data.PlayerGolen);
		ResourceData.UpdatePlayerResource(PlayerAttributeType.Diamond,data.PlayerDiamond);
		RaiseEvent(RelicDefendEvent.RelicRebirthTeamResponse.ToString());
	}
}
