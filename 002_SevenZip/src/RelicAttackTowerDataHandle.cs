/// <summary>
/// Stores a tower-attack reply and sets the attack point to its TowerID cast to RelicBuildingType.
/// The result panel treats any value other than MonsterPoint and RoushanPoint as a tower.
/// </summary>
public class RelicAttackTowerDataHandle : BaseDataHandler {
	
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		RelicAttackTowerData data = RelicAttackTowerData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackTowerData = data;
		Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint = (RelicBuildingType)data.TowerID;
		RaiseEvent(RelicDefendEvent.RelicAttackTowerResponse.ToString ());
	}
}
