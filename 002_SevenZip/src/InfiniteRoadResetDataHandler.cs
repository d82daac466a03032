/// <summary>
/// Closes the wait dialog, stores the reset reply and folds it into the stored check data through
/// UpdateDataByResetData; no event is raised.
/// </summary>
public class InfiniteRoadResetDataHandler : BaseDataHandler 
{
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		InfiniteRoadResetData mData = InfiniteRoadResetData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.setData<InfiniteRoadResetData>(mData);
		InfiniteRoadCheckData.UpdateDataByResetData(mData);
	}
}
