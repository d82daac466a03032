/// <summary>
/// Applies a hero-recovery reply. It stores the reply and refreshes both teams' hero states and
/// rebirth timers. It then updates two bag items with fixed IDs using the reply's ImmortalShield
/// and CheeseCount values, and finally raises the recovery event.
/// </summary>
public class RelicRecoveryHeroDataHandle : BaseDataHandler {
	
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		RelicRecoveryHeroData data = RelicRecoveryHeroData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.mRelicDefendData.mRelicRecoveryHeroData = data;
		
		ViewRelicTeamData.UpdateTeamStateList(data.Team1HeroStateList,data.Team2HeroStateList);
		ViewRelicBattleInfoData.UpdateReBirthTime(data.Team1RebirthTime,data.Team1RebirthColdTime,data.Team2RebirthTime,data.Team2RebirthColdTime);
		BagData.UpdateItem(new BagItemData{itemId = 20000093, itemCount = data.ImmortalShield});
		BagData.UpdateItem(new BagItemData{itemId = 20000385, itemCount = data.CheeseCount});
		RaiseEvent(RelicDefendEvent.RelicRecoveryHeroResponse.ToString());
	}
}
