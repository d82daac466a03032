/// <summary>
/// Stores the battle-info reply without closing the wait tip. It calls JudgeCountDown only after
/// the new data is stored, then raises its event.
/// </summary>
public class ViewRelicBattleInfoDataHandle : BaseDataHandler {
	
	
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		ViewRelicBattleInfoData data = ViewRelicBattleInfoData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicBattleInfoData = data;
		ViewRelicBattleInfoData.JudgeCountDown();
		
		RaiseEvent(RelicDefendEvent.ViewRelicBattleInfoResponse.ToString());
	}
}
