/// <summary>
/// Closes the wait tip and keeps the first battle-log reply as the stored log. It merges later
/// replies into that log, then sorts the log with SortById and raises the log event.
/// </summary>
public class RelicBattleLogDataHandle : BaseDataHandler {
	
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		RelicBattleLogData data = RelicBattleLogData.ParseData(pJsonNode);
		
		if (Singleton<DataManager>.Instance.mRelicDefendData.mRelicBattleLogData == null)
		{
			Singleton<DataManager>.Instance.mRelicDefendData.mRelicBattleLogData = data;
		}
		else
		{
			// Later replies are appended rather than replacing the log, so repeated requests
			// accumulate messages.
			Singleton<DataManager>.Instance.mRelicDefendData.mRelicBattleLogData.MsgDataList.AddRange(data.MsgDataList);
		}
		RelicBattleLogData.SortById();
		RaiseEvent(RelicDefendEvent.RelicBattleLogResponse.ToString());
	}
}
