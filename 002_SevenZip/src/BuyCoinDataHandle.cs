/*
 * Applies a gold purchase: it closes the wait dialog, stores the reply, copies the use count from
 * the reply into the cached VIP info, sets gold and diamond to the returned totals and raises the
 * purchase and task-change events.
 */
using SimpleJSON;

//购买金币信息
public class BuyCoinDataHandle : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait);
		BuyCoinData pBuyCoinData = BuyCoinData.ParseBuyCoinData(pJsonNode);
		DataManager.Instance.setData<BuyCoinData>(pBuyCoinData);

		UpdateUseTime(pBuyCoinData.UseTimes);
		ResourceData.UpdatePlayerResource(PlayerAttributeType.Gold, pBuyCoinData.NowGold);
		ResourceData.UpdatePlayerResource(PlayerAttributeType.Diamond, pBuyCoinData.NowDiamond);

		RaiseEvent(BuyResourceEvent.BuyCoinDataResponse.ToString());
		RaiseEvent(TaskEvent.TaskChange.ToString());
	}

	/// <summary>
	/// Writes into the VIPDetail held by the stored VIPData, so VIPData must already be in
	/// DataManager.
	/// </summary>
	private void UpdateUseTime(int nowTimes)
	{
		VIPDetail detail = DataManager.Instance.getData<VIPData>().vipInfo;
		detail.goldHandCount = nowTimes;
	}
}
