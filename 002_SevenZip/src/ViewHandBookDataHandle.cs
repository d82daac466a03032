/// <summary>
/// Closes the wait dialog only if GetWindow finds it open, then stores the parsed handbook list and
/// raises ViewHandBookListResponse.
/// </summary>
public class ViewHandBookDataHandle : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
	{
		if(Singleton<UIWindowManager>.Instance.GetWindow(WindowID.DlgTipWait) != null)
		{
            Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		}
		ViewHandBookData mData = ViewHandBookData.parseHandBookListData(pJsonNode);
		Singleton<DataManager>.Instance.setData<ViewHandBookData>(mData);
		RaiseEvent(HeroDataEvent.ViewHandBookListResponse.ToString());
	}
}
