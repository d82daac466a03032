/// <summary>
/// Calls the base handler first, then closes the wait dialog, stores the sociality ranking and
/// raises RankSocilatyResponse with a null argument.
/// </summary>
public class RankSocialityDataHandle : BaseDataHandler {
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		base.handleCorrect (pCodeState, pJsonNode);
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		RankSocialityData mData = RankSocialityData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.setData<RankSocialityData>(mData);
		RaiseEvent(RankDataEvent.RankSocilatyResponse.ToString(), null);
	}
}
