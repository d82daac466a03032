/// <summary>
/// Applies a tower-attack result the same way as the monster result. It stores the result,
/// refreshes both teams' hero states and rebirth timers, credits the earned items and raises the
/// result event.
/// </summary>
public class RelicAttackTowerResultDataHandle : BaseDataHandler{
	
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		RelicAttackTowerResultData data = RelicAttackTowerResultData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackTowerResuletData = data;
		
		ViewRelicTeamData.UpdateTeamStateList(data.Team1HeroStateList,data.Team2HeroStateList);
		ViewRelicBattleInfoData.UpdateReBirthTime(data.Team1RebirthTime,data.Team1RebirthColdTime,data.Team2RebirthTime,data.Team2RebirthColdTime);
		ResourceData.updateResourceData(data.EarnItemList);
		RaiseEvent(RelicDefendEvent.RelicAttackTowerResultResponse.ToString());
	}
	
	protected override void handlerError (int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		// Code -8 raises only the result-error event. Any other code runs the base handling and
		// then asks for battle-end data.
		if (pCodeState == -8) 
		{
			RaiseEvent(RelicDefendEvent.RelicAttackResultError.ToString ());
		} 
		else 
		{
			base.handlerError (pCodeState, pJsonNode);
			RelicBattleEndData.RequestData ();
		}
	}
}
