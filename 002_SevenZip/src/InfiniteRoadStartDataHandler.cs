/// <summary>
/// Stores the run-start reply and raises InfiniteRoadStart. On an error, state -8 raises
/// InfiniteRoadError in place of the base handling; all other states fall through to
/// base.handlerError.
/// </summary>
public class InfiniteRoadStartDataHandler :BaseDataHandler
{
	protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
	{
		InfiniteRoadStartData mData = InfiniteRoadStartData.parseInfiniteRoadStartData(pJsonNode);
		Singleton<DataManager>.Instance.setData<InfiniteRoadStartData>(mData);
		RaiseEvent(BattleEvent.InfiniteRoadStart.ToString());
	}
	
	protected override void handlerError (int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		if(pCodeState == -8)//enegny not enough
			RaiseEvent(BattleEvent.InfiniteRoadError.ToString());
		else
			base.handlerError (pCodeState, pJsonNode);
	}
}
