/*
 * Records the join reply on DataManager's relic-defend data instead of through setData. It updates
 * the team view, raises the join event and then requests fresh battle info.
 */
using UnityEngine;

public class JoinRelicDefendDataHandle : BaseDataHandler {
	protected override void handleCorrect (int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		JoinRelicDefendData mData = JoinRelicDefendData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.mRelicDefendData.mJoinRelicDefendData = mData;
		ViewRelicTeamData.UpdateData(mData);
		RaiseEvent(RelicDefendEvent.JoinRelicDefendResponse.ToString());
		ViewRelicBattleInfoData.RequestData();
	}
}
