/// <summary>
/// Applies a sweep-all reply: closes the wait dialog, stores the reply, adds earned resources and
/// updates the check data. It then sets the bag count of a fixed item to ItemCount and raises
/// InfiniteRoadSweepAll.
/// </summary>
public class InfiniteRoadSweptAllDataHandler : BaseDataHandler 
{
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		InfiniteRoadSweptAllData mData = InfiniteRoadSweptAllData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.setData<InfiniteRoadSweptAllData>(mData);
        ResourceData.updateResourceData(mData.EarnResourceList);
		InfiniteRoadCheckData.UpdateDataBySweepAll(mData);
		BagData.UpdateItem(new ItemData(){itemId = 20000288,itemCount = mData.ItemCount}.ToBagItemData());
		RaiseEvent(InfiniteRoadEvent.InfiniteRoadSweepAll.ToString());
	}
}
