/// <summary>
/// Calls the base handler first, then closes the wait dialog, stores the relic ranking and raises
/// RankRelicResponse.
/// </summary>
public class RankRelicDataHandle : BaseDataHandler {
	protected override void handleCorrect (int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		base.handleCorrect (pCodeState, pJsonNode);
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		RankRelicData mData = RankRelicData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.setData<RankRelicData>(mData);
		RaiseEvent(RankDataEvent.RankRelicResponse.ToString());
	}
}
