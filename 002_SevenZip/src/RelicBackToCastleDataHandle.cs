/*
 * Handles a return-to-castle reply. It closes the wait tip and stores the parsed data in the relic
 * state. It then refreshes the rebirth timers, both teams' hero states and the battle honour in
 * the view data before raising the response event.
 */
using UnityEngine;

public class RelicBackToCastleDataHandle : BaseDataHandler {
	
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		RelicBackToCastleData data = RelicBackToCastleData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.mRelicDefendData.mRelicBackToCastleData = data;
		
		ViewRelicBattleInfoData.UpdateReBirthTime(data.Team1RebirthTime,data.Team1RebirthColdTime,data.Team2RebirthTime,data.Team2RebirthColdTime);
		ViewRelicTeamData.UpdateTeamStateList(data.Team1HeroStateList,data.Team2HeroStateList);
		ViewRelicBattleInfoData.UpdateBattleHonour(data.BattlerHonor);
		
		RaiseEvent(RelicDefendEvent.RelicBackToCastleResponse.ToString());
	}
}
