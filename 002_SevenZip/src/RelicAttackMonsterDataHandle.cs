/// <summary>
/// Handles a monster-attack reply. It closes the wait tip, stores the parsed attack data in the
/// shared relic state, sets MonsterPoint as the current attack point and raises the monster
/// response event.
/// </summary>
public class RelicAttackMonsterDataHandle : BaseDataHandler {
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		RelicAttackMonsterData data = RelicAttackMonsterData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.mRelicDefendData.mRelicAttackMonsterData = data;
		Singleton<DataManager>.Instance.mRelicDefendData.AttackPoint = RelicBuildingType.MonsterPoint;
		
		RaiseEvent(RelicDefendEvent.RelicAttackMonsterResponse.ToString ());
	}
}
