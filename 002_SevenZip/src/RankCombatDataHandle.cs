/// <summary>
/// Runs the base success handling first, then closes the wait dialog, stores the combat ranking and
/// raises RankCombatResponse.
/// </summary>
public class RankCombatDataHandle : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
	{
		base.handleCorrect (pCodeState, pJsonNode);
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		RankCombatData mData = RankCombatData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.setData<RankCombatData>(mData);
		RaiseEvent(RankDataEvent.RankCombatResponse.ToString());
	}
}
