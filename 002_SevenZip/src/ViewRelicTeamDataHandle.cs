/// <summary>
/// Closes the wait tip, stores the team reply and raises its event. The defend handler requests
/// this data when Status is 1.
/// </summary>
public class ViewRelicTeamDataHandle : BaseDataHandler {
	
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		ViewRelicTeamData data = ViewRelicTeamData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.mRelicDefendData.mViewRelicTeamData = data;
		
		RaiseEvent(RelicDefendEvent.ViewRelicTeamResponse.ToString ());
	}
}
