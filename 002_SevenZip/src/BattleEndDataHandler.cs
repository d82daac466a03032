/*
 * Applies a main-line battle result: it stores the end data, opens the fights it unlocked in
 * StageData, requests a level update for the fight's level, applies dropped items, refreshes the
 * player detail and raises the end and task-change events.
 */
using SimpleJSON;

//主线战斗结束
public class BattleEndDataHandler:BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		BattleEndData pEndData = BattleEndData.parseBattleEndData(pJsonNode);
		DataManager.Instance.setData<BattleEndData>(pEndData);
		StageData pStageData = DataManager.Instance.getData<StageData>();
		foreach (int Fightid in pEndData.openedFightIDs)
		{
			pStageData.OpenNewFight(Fightid);
		}

        // 更新level
        StageData.RequestUpdateLevel(GameCore.singleTon().fightMetadata.belongLevel);

		ResourceData.updateResourceData(pEndData.dropItems);
		PlayerDetailData.refreshPlayerDetailData();
		RaiseEvent(BattleEvent.MainLineEnd.ToString());
		RaiseEvent(TaskEvent.TaskChange.ToString());
	}
	
	protected override void handlerError(int pCodeState, JSONNode pJsonNode)
	{
		// Code -8 raises MainLineError; any other error code falls back to the base handling.
		if (pCodeState == -8)
		{
			RaiseEvent(BattleEvent.MainLineError.ToString());
		}
		else
		{
			base.handlerError(pCodeState, pJsonNode);
		}
	}
}
