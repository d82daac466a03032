/// <summary>
/// Closes the wait tip, stores the parsed kill-rank reply in the relic state and raises its
/// response event.
/// </summary>
public class ViewKillRankDataHandle : BaseDataHandler {
	
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		ViewKillRankData data = ViewKillRankData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.mRelicDefendData.mViewKillRankData = data;
		
		RaiseEvent(RelicDefendEvent.ViewKillRankDataResponse.ToString());
	}
}
