using SimpleJSON;

//打开购买金币界面
public class OpenBuyCoinDataHandle : BaseDataHandler
{
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode) 
	{
		UIWindowManager.Instance.CloseWindow(WindowID.DlgTipWait);

		// The server's count of gold purchases used today, as the buy reply carries it.
		VIPDetail detail = DataManager.Instance.getData<VIPData>().vipInfo;
		detail.goldHandCount = pJsonNode["goldHandCount"];

		RaiseEvent(BuyResourceEvent.OpenBuyCoinDataResponse.ToString());
	}
}
