/// <summary>
/// Applies a single sweep: closes the wait dialog, stores the reply, adds earned resources and
/// updates the check data. Each Item-type cost is removed from the bag, with Value1 as item id and
/// Value2 as count; other cost types are ignored. Afterwards the fixed item's bag count is set to
/// ItemCount and InfiniteRoadSweepOnce is raised.
/// </summary>
public class InfiniteRoadSweptOnceDataHandler : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, SimpleJSON.JSONNode pJsonNode)
	{
		Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
		InfiniteRoadSweptOnceData mData = InfiniteRoadSweptOnceData.ParseData(pJsonNode);
		Singleton<DataManager>.Instance.setData<InfiniteRoadSweptOnceData>(mData);
        ResourceData.updateResourceData(mData.EarnResourceList);
		InfiniteRoadCheckData.UpdateDataBySweepOnce(mData);
		
		foreach(ResourceData item in mData.CostResourceList)
		{
			if(item.Type == ResourceType.Item)
			{
				BagData.RemoveItem(new ItemData(){itemId = item.Value1,itemCount = item.Value2}.ToBagItemData());
			}
		}
		BagData.UpdateItem(new ItemData(){itemId = 20000288,itemCount = mData.ItemCount}.ToBagItemData());
		RaiseEvent(InfiniteRoadEvent.InfiniteRoadSweepOnce.ToString());
	}
}
