/// <summary>
/// Stores the parsed check reply in DataManager, then raises InfiniteRoadCheck so listeners can
/// read it.
/// </summary>
public class InfiniteRoadCheckDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState,SimpleJSON.JSONNode pJsonNode)
	{
		InfiniteRoadCheckData mData =
			InfiniteRoadCheckData.parseInfiniteRoadCheckData(pJsonNode);
		Singleton<DataManager>.Instance.setData<InfiniteRoadCheckData>(mData);
		RaiseEvent(InfiniteRoadEvent.InfiniteRoadCheck.ToString());
	}
}
