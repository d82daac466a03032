/*
 * Parses the guild assets reply into SocialityAssetsData and stores it. It then raises the assets
 * event and closes the wait dialog.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityAssetsDataHandler : BaseDataHandler
{
	public SocialityAssetsDataHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        SocialityAssetsData tSocialityAssetsData = SocialityAssetsData.parseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<SocialityAssetsData>(tSocialityAssetsData);

        RaiseEvent(SocialityEvent.SocialityAssetsRequest.ToString());

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
	}
}
