/*
 * Parses the guild shop reply into SocialityShopData and stores it. It then raises the shop event
 * and closes the wait dialog.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityShopHandler : BaseDataHandler
{
	public SocialityShopHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        SocialityShopData tSocialityShopData = SocialityShopData.parseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<SocialityShopData>(tSocialityShopData);

        RaiseEvent(SocialityEvent.SocialityShopRequest.ToString());

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
    }
}
