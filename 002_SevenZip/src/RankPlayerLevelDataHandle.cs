/// <summary>
/// After the base success handling, closes the wait dialog, stores the player-level ranking in
/// DataManager and raises RankPlayerLevelResponse for listeners.
/// </summary>
public class RankPlayerLevelDataHandle : BaseDataHandler {
	protected override void handleCorrect(int  pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		base.handleCorrect (pCodeState, pJsonNode);
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		RankPlayerLevelData mData = RankPlayerLevelData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.setData<RankPlayerLevelData>(mData);
		RaiseEvent(RankDataEvent.RankPlayerLevelResponse.ToString());
	}
}
