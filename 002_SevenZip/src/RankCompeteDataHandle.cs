/// <summary>
/// Calls base.handleCorrect before closing the wait dialog, storing the parsed compete ranking and
/// raising RankCompeteResponse.
/// </summary>
public class RankCompeteDataHandle : BaseDataHandler 
{
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		base.handleCorrect (pCodeState, pJsonNode);
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		RankCompeteData mData = RankCompeteData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.setData<RankCompeteData>(mData);
		RaiseEvent(RankDataEvent.RankCompeteResponse.ToString());
	}
}
