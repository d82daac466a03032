/*
 * Parses the pending-application list reply into SocialityApplyData and stores it. It then raises
 * the list event and closes the wait dialog afterwards.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityApplyListHandler : BaseDataHandler
{
	public SocialityApplyListHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        SocialityApplyData tSocialityApplyData = SocialityApplyData.parseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<SocialityApplyData>(tSocialityApplyData);

        RaiseEvent(SocialityEvent.SocialityApplyListRequest.ToString());

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
	}
}
