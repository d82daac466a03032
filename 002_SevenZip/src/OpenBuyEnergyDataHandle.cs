using SimpleJSON;

//打开购买体力界面
public class OpenBuyEnergyDataHandle : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait);

		// The server's count of energy purchases used today, under the name vipData gives it.
		VIPDetail vipDetail = DataManager.Instance.getData<VIPData>().vipInfo;
		vipDetail.buyTiLiCount = pJsonNode["buyTiLiCount"];

		RaiseEvent(BuyResourceEvent.OpenBuyEnergyDataResponse.ToString());
	}
}
