/*
 * Parses a member dismissal reply into SocialityMemberDissMissData and stores it. It then raises
 * the dismiss event and closes the wait dialog.
 */
using SimpleJSON;
using UnityEngine;

public class SocialityMemberDismissHandler : BaseDataHandler
{
	public SocialityMemberDismissHandler()
        : base()
    {
	}
	
	protected override void handleCorrect(int pCodeState, JSONNode pJsonNode)
	{
        SocialityMemberDissMissData tSocialityMemberDissMissData = SocialityMemberDissMissData.parseData(pJsonNode);
        Singleton<DataManager>.Instance.setData<SocialityMemberDissMissData>(tSocialityMemberDissMissData);

        RaiseEvent(SocialityEvent.SocialityMemberDismissRequest.ToString());

        Singleton<UIWindowManager>.Instance.CloseWindow(WindowID.DlgTipWait);
    }
}
