/// <summary>
/// Applies a monster-attack result. It stores the result in the relic state, pushes both teams'
/// hero states and rebirth timers into the view data, credits the earned items and then raises the
/// result event.
/// </summary>
public class RelicAttackMonsterResultDataHandle : BaseDataHandler{
	
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager> .Instance.CloseWindow(WindowID.DlgTipWait);
		RelicAttackMonsterResultData data = RelicAttackMonsterResultData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackMonsterResultData = data;
		
		ViewRelicTeamData.UpdateTeamStateList(data.Team1HeroStateList,data.Team2HeroStateList);
		ViewRelicBattleInfoData.UpdateReBirthTime(data.Team1RebirthTime,data.Team1RebirthColdTime,data.Team2RebirthTime,data.Team2RebirthColdTime);
		ResourceData.updateResourceData(data.EarnItemList);
		RaiseEvent(RelicDefendEvent.RelicAttackMonsterResultResponse.ToString());
	}
	
	protected override void handlerError (int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		// Code -8 only raises the shared result-error event. Every other code runs the base error
		// handling and then requests battle-end data.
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
