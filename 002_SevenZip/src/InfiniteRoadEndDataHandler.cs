/// <summary>
/// Stores the end-of-run reply, applies its reward items, then raises the run-end and task-change
/// events. On an error, state -8 raises InfiniteRoadError in place of the base handling; any other
/// state goes to base.handlerError.
/// </summary>
public class InfiniteRoadEndDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
	{
		InfiniteRoadEndData mData = InfiniteRoadEndData.parseInfiniteRoadEndData(pJsonNode);
		Singleton<DataManager>.Instance.setData<InfiniteRoadEndData>(mData);
        //add more reward
        ResourceData.updateResourceData(mData.rewardItems);
		RaiseEvent(BattleEvent.InfiniteRoadEnd.ToString());
		RaiseEvent(TaskEvent.TaskChange.ToString());
	}
	
	protected override void handlerError (int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		if(pCodeState == -8)//enegny not enough
			RaiseEvent(BattleEvent.InfiniteRoadError.ToString());
		else
			base.handlerError (pCodeState, pJsonNode);
	}
}
