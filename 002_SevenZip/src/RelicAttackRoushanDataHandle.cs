/// <summary>
/// Handles a Roushan-attack reply in the same way as the monster one. It closes the wait tip,
/// stores the parsed data, sets RoushanPoint as the attack point and raises the Roushan response
/// event.
/// </summary>
public class RelicAttackRoushanDataHandle : BaseDataHandler
{
	protected override void handleCorrect (int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager> .Instance.CloseWindow(WindowID.DlgTipWait);
		RelicAttackRoushanData data = RelicAttackRoushanData.ParseData(pJsonNode);
		Singleton<DataManager> .Instance.mRelicDefendData.mRelicAttackRoushanData = data;
		Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint = RelicBuildingType.RoushanPoint;
		RaiseEvent(RelicDefendEvent.RelicAttackRoushanResponse.ToString ());
	}
}
