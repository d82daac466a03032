/*
 * Parses the guild list reply into SocialityListData and stores it. It then raises the list event
 * and closes the wait dialog.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityListHandler : BaseDataHandler
{
	public SocialityListHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        SocialityListData tSocialityListData = SocialityListData.parseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<SocialityListData>(tSocialityListData);

        RaiseEvent(SocialityEvent.SocialityListRequest.ToString());

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
	}
}
