/// <summary>
/// Lets the base handler process the reply first, then closes the wait dialog, stores the endless
/// ranking and raises RankEndlessResponse.
/// </summary>
public class RankEndlessDataHandle : BaseDataHandler {
	protected override void handleCorrect (int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		base.handleCorrect (pCodeState, pJsonNode);
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		RankEndlessData mData = RankEndlessData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.setData<RankEndlessData>(mData);
		RaiseEvent(RankDataEvent.RankEndlessResponse.ToString());
	}
}
