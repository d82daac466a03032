/*
 * Applies an energy purchase, setting diamond and energy to the totals in the reply.
 */
using SimpleJSON;

//购买体力信息
public class BuyEnergyDataHandle : BaseDataHandler
{


	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait);
		BuyEnergyData pBuyEnergyData = BuyEnergyData.ParseBuyCoinData(pJsonNode);
		DataManager.Instance.setData<BuyEnergyData>(pBuyEnergyData);

		VIPDetail vipDetail =DataManager.Instance.getData<VIPData>().vipInfo;
		// The purchase count is raised by one locally instead of being taken from the reply,
		// unlike goldHandCount in BuyCoinDataHandle.
		vipDetail.buyTiLiCount++;
		ResourceData.UpdatePlayerResource(PlayerAttributeType.Diamond, pBuyEnergyData.NowDiamond);
		ResourceData.UpdatePlayerResource(PlayerAttributeType.CurrentEnergy, pBuyEnergyData.NowEnergy);

		RaiseEvent(BuyResourceEvent.BuyEnergyDataResponse.ToString());
		RaiseEvent(TaskEvent.TaskChange.ToString());
	}
}
