/// <summary>
/// Closes the wait tip, stores the battle-end reply and raises its event. The result handlers
/// request this data after any error other than code -8.
/// </summary>
public class RelicBattleEndDataHandle : BaseDataHandler {
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager> .Instance.CloseWindow(WindowID.DlgTipWait);
		RelicBattleEndData data = RelicBattleEndData.ParseData(pJsonNode);
		Singleton<DataManager> .Instance.mRelicDefendData.mRelicBattleEndData = data;
		
		RaiseEvent(RelicDefendEvent.RelicBattleEndResponse.ToString());
	}
}
