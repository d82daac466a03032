/*
 * Parses the guild member list reply into SocialityMemberListData and stores it. It then raises
 * the member list event and closes the wait dialog.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityMemberListHandler : BaseDataHandler
{
	public SocialityMemberListHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        SocialityMemberListData tSocialityMemberListData = SocialityMemberListData.parseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<SocialityMemberListData>(tSocialityMemberListData);

        RaiseEvent(SocialityEvent.SocialityMemberListRequest.ToString());

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
	}
}
