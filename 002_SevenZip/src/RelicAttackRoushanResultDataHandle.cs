/// <summary>
/// Stores a Roushan attack result and raises its result event. Unlike the monster and tower result
/// handlers, it refreshes no team states, timers or resources.
/// </summary>
public class RelicAttackRoushanResultDataHandle : BaseDataHandler {
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager> .Instance.CloseWindow(WindowID.DlgTipWait);
		RelicAttackRoushanResultData data = RelicAttackRoushanResultData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackRoushanResultData = data;
			
		RaiseEvent(RelicDefendEvent.RelicAttackRoushanResultResponse.ToString ());
	}
	
	protected override void handlerError (int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		// Code -8 raises only the result-error event; any other code also requests battle-end
		// data.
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
